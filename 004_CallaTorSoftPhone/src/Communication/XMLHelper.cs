/*
 * Converts text to and from an XML-safe form and checks that the two directions round-trip.
 * Encoding first replaces the five special characters with named entities. It then turns every
 * character below U+0020 or from U+007F upwards into a decimal reference of at least four digits.
 * Decoding splits on '&' and turns each named entity or four- or five-digit reference back into
 * its character. The self-test feeds fixed and random strings through encode and then decode, and
 * requires the exact original back.
 */
using System;

namespace CallaTor.SoftPhone.Communication
{
	/// <summary>
	/// Summary description for XMLHelper.
	/// </summary>
	public class XMLHelper
	{
		public XMLHelper()
		{
		}

		/// <summary>
		/// Used to escape U+0080-U+FFFF codes before they can be inserted in an XML CDATA element.
		/// </summary>
		/// <param name="unencodedString">A CDATA string.</param>
		/// <returns>The same string with value references for each U+0080-U+FFFF unicode character.</returns>
		public static string encodeToXML(string unencodedString)
		{
			String encodedString = unencodedString;	//return variable

			//escape &, <, >, ", and ' from XML from XML 1.0, but as of XML 1.1, & is the only
			//  character that *must* be excaped (although < and " *can* be escaped too).
			encodedString = encodedString.Replace("&",@"&amp;");
			// "&" is escaped before these, so the ampersands these replacements introduce are not
			// escaped a second time.
			encodedString = encodedString.Replace("<",@"&lt;");
			encodedString = encodedString.Replace(">",@"&gt;");
			encodedString = encodedString.Replace("\"",@"&quot;");
			encodedString = encodedString.Replace("'",@"&apos;");

			//change each code point below U+0020 or from U+007F upwards to a &#NNNN; value reference
			char ch;
			string pattern;	//regex, original
			string replacement;	//regex, replacement

			// foreach walks the string as it was when the loop started. Replace changes every
			// occurrence of a character at once, so repeats of that character later in the loop
			// find nothing left to replace.
			foreach ( char c in encodedString) 
			{
				if (c < 0x0020 || c >= 0x007F ) 
				{
					ch = c;

					pattern = "" + c;
					// Pads to four digits: 'é' (233) becomes "&#0233;", and code points above 9999
					// produce five digits.
					replacement = String.Format("&#{0:0000};", (int)ch);

					encodedString = encodedString.Replace(pattern, replacement);
				}
			}

			return encodedString;
		} // end encodeToXML()

		/// <summary>
		/// Converts an xml formatted string into a CDATA string.
		/// </summary>
		/// <param name="encodedString">The XML string to decode.</param>
		/// <returns>The decoded CDATA string.</returns>
		public static string decodeFromXML(string encodedString) 
		{
			string parsed = "";

			// Every '&' starts a new part. The first part is text that came before any '&', so it
			// is copied as-is; a later part with no ';' gets its '&' back.
			String[] parts = encodedString.Split('&');
			int i = 0;
			foreach ( Object o in parts ) 
			{    
				string part = (String)o;

				i++;
				int separatorLoc = part.IndexOf(";", 0);
				if ( separatorLoc == -1 || parts.Length == 1 || i == 1) 
				{
					parsed += (i > 1 ? "&" : "") + part;
				} 
				else 
				{
					bool named = true;
					switch ( part.Substring(0,separatorLoc) ) 
					{
						case "amp": parsed += "&"; break;
						case "lt": parsed += "<"; break;
						case "gt": parsed += ">"; break;
						case "quot": parsed += "\""; break;
						case "apos": parsed += "\'"; break;
						default: named = false; break;
					}

					if ( !named )
					{
						int hashLoc = part.IndexOf("#");
						// Accepts only four or five digits between '#' and ';'. In "#0233;", for
						// example, '#' is at 0 and ';' at 5, a difference of 5 for four digits.
						if ( hashLoc != -1 && (  (separatorLoc - hashLoc) == ( "#NNNN;".Length - 1 ) || (separatorLoc - hashLoc) == ( "#NNNNN;".Length - 1 ) ) ) 
						{
							try 
							{
								string numberValue = part.Substring( hashLoc + 1, separatorLoc - hashLoc -1  );
								// Parsed as decimal, matching the encoder's format.
								int number = Int32.Parse( numberValue );
								
								parsed += (char) number;
							}
							catch ( Exception ) 
							{
								parsed += "&" + part.Substring(0, separatorLoc + 1);
							}
						} 
						else 
						{
							//Have & but mis-structured... write it back out.
							parsed += "&" + part.Substring(0, separatorLoc +1);
						}
					}

					//Parse any remaining characters following the semi-colon (;).
					if ( separatorLoc+1 < part.Length)
						parsed += part.Substring( separatorLoc + 1 );
				}
			}
			return parsed;
		}

		/// <summary>
		/// Runs a set of validation tests.
		/// </summary>
		/// <param name="randomSeed">The seed which generates the tests,
		/// or 0 for a new, random seed.</param>
		/// <param name="maxStringLength">The maximum tested string size,
		/// or 0 for the default.</param>
		/// <param name="maxStringsToTest">The number of random strings to test.
		/// If 0, a default is used.</param>
		public static void runTestCases(int randomSeed, int maxStringLength, int maxStringsToTest) 
		{
			// The seed is always a concrete value, so any failure message reports a seed that can
			// be passed back in to repeat the same run.
			if (randomSeed == 0) randomSeed = new System.Random().Next(Int32.MinValue, Int32.MaxValue);
			if (maxStringLength <= 0) maxStringLength = 10000;
			if (maxStringsToTest <= 0) maxStringsToTest = 100000;

			// Check edge cases
			String[] edges = 
				{
					"pass through",									// regular
					"1ú2ñ3Ñ4",										// mangled characters, but not special ones...				
					"&" + "amp;" + "&" + "#" + "00A4" + ";",

					"&",
					"&\"'<>",

					"",
					"              ",

					"&£\"¡\'\'\';#;&#;&#;&#0012;&#\u00a6+æ¦;\"\"\"",	//		'\"' == '"'
					";abc",					//No semi-colon id.
					"&;",
					"a;",
					";;",
					"#",
					"#;",
					"amp;",
					"gt;",
					"&amp;",
					"&a;",

					"lt;U?d|47"
				};

			// Each fixed string must survive encode followed by decode unchanged; the first
			// mismatch throws with all three forms.
			foreach(String original in edges) 
			{
				String encoded = encodeToXML(original);
				String decoded = decodeFromXML(encoded);

				bool match = original == decoded;
				if (!match) throw new Exception(String.Format("TEST FAILED [seed: {0}]\n\noriginal: {1}\nencoded: {2}\ndecoded: {3}",
					randomSeed, original, encoded, decoded));
			}			

			// Generating test cases
			Random generator = new Random(randomSeed);
			for (int k = 0; k < maxStringsToTest; k++) {
				String original = "";
				// Random strings up to maxStringLength long, using code points 32 to 254, cover
				// both plain ASCII and the range that becomes numeric references.
				for (int i = 0, count = generator.Next(0, maxStringLength); i < count; i++)
					original = original + (char) generator.Next(32, 255);

				String encoded = encodeToXML(original);
				String decoded = decodeFromXML(encoded);

				bool match = original == decoded;
				if (!match) throw new Exception(String.Format("TEST FAILED [seed: {0}]\n\noriginal: {1}\nencoded: {2}\ndecoded: {3}",
					randomSeed, original, encoded, decoded));
			}
		}
	}
}
