/*
 * Maps each phone key function to the string code that keys are built with: F1 to F21 with F13
 * unassigned, plus EM under ENTRYMODE.
 */
namespace CallaTor.SoftPhone.GUI {
	public class KeyMap {
	
		public const string CALL1 = "F1";
		public const string CALL2 = "F2";
		public const string CALL3 = "F3";
		public const string CALL4 = "F4";
		public const string IC = "F5";
		public const string MUTE = "F6";
		public const string DND = "F7";
		public const string DNDON = "F8";
		public const string DNDOFF = "F9";
		public const string PROGRAM = "F10";
		public const string REDIAL = "F11";
		public const string REVIEW = "F12";
        public const string MSG = "F14";
		public const string FWD = "F15";
		public const string PROG1 = "F16";
		public const string PROG2 = "F17";
		public const string PROG3 = "F18";
		public const string PROG4 = "F19";
		public const string PROG5 = "F20";
		public const string ANSWER = "F21";
		/// <summary>
		/// This is the only code not of the F form.
		/// </summary>
		public const string ENTRYMODE = "EM";
	}
}
