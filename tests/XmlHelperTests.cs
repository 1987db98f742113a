/*
 * XMLHelper: text round-trips through encode and decode.
 */
using CallaTor.SoftPhone.Communication;
using Xunit;

namespace Tests
{
	public class XmlHelperTests
	{
		[Fact]
		public void TextRoundTrips()
		{
			// The text holds every XML special character, a tab, and two characters outside ASCII.
			string text = "Tom & \"Jerry\" <b> it's caf\u00e9 \u20ac\t";
			string encoded = XMLHelper.encodeToXML(text);
			Assert.DoesNotContain("<", encoded);
			// é, code 233, is written as a four-digit decimal character reference.
			Assert.Contains("&#0233;", encoded);
			Assert.Equal(text, XMLHelper.decodeFromXML(encoded));
		}
	}
}
