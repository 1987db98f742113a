/*
 * Checks of user input shared by the Options dialog, the configuration controls and the wizard.
 * The checks that take their text by ref also rewrite it in its plain form when it is valid.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace CallaTor.SoftPhone
{
	public class ValidationHelper
	{
		/// <summary>Empty, null or only white space.</summary>
		public static bool IsWhiteSpace(string text)
		{
			return text == null || text.Trim().Length == 0;
		}

		/// <summary>One or more hexadecimal digits and nothing else.</summary>
		public static bool IsHex(string text)
		{
			return text != null && Regex.IsMatch(text, "^[0-9A-Fa-f]+$");
		}

		public static bool IsEmail(string text)
		{
			return text != null && Regex.IsMatch(text.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s.]+$");
		}

		/// <summary>A port number, 0 to 65535; "05060" is rewritten as "5060".</summary>
		public static bool IsPort(ref string text)
		{
			int port;
			if (text == null || !Regex.IsMatch(text, "^[0-9]{1,5}$") || !int.TryParse(text, out port) || port > 65535)
				return false;
			text = port.ToString();
			return true;
		}

		/// <summary>
		/// Four dotted numbers of 0 to 255. Without allowZeros the all-zero address 0.0.0.0 is
		/// refused.
		/// </summary>
		public static bool IsIpAddress(string text, bool allowZeros)
		{
			if (text == null) return false;
			string[] parts = text.Split('.');
			if (parts.Length != 4) return false;
			bool allZero = true;
			foreach (string part in parts)
			{
				int value;
				if (!Regex.IsMatch(part, "^[0-9]{1,3}$") || !int.TryParse(part, out value) || value > 255)
					return false;
				if (value != 0) allZero = false;
			}
			return allowZeros || !allZero;
		}

		/// <summary>
		/// Six pairs of hexadecimal digits, joined by colons or dashes or not at all; the text is
		/// rewritten as upper-case pairs joined by colons, "00:0A:1B:2C:3D:4E".
		/// </summary>
		public static bool IsMacAddress(ref string text)
		{
			if (text == null) return false;
			Match m = Regex.Match(text.Trim(), "^([0-9A-Fa-f]{2})[:-]?([0-9A-Fa-f]{2})[:-]?([0-9A-Fa-f]{2})[:-]?([0-9A-Fa-f]{2})[:-]?([0-9A-Fa-f]{2})[:-]?([0-9A-Fa-f]{2})$");
			if (!m.Success) return false;
			string[] pairs = new string[6];
			for (int i = 0; i < 6; i++) pairs[i] = m.Groups[i + 1].Value.ToUpper(CultureInfo.InvariantCulture);
			text = String.Join(":", pairs);
			return true;
		}

		/// <summary>A DND message number: 1 to 20.</summary>
		public static bool IsMessageRange(int number)
		{
			return number >= 1 && number <= 20;
		}

		/// <summary>A DND idle timeout in minutes: 5 to 240.</summary>
		public static bool IsTimeoutRange(int minutes)
		{
			return minutes >= 5 && minutes <= 240;
		}
	}
}
