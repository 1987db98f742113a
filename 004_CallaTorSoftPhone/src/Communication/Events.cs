/*
 * Immutable event data for the phone's display text, lamp states and media actions; each
 * constructor sets the fields once, getters expose them, and ToString overrides give one-line log
 * text.
 */
using System;

namespace CallaTor.SoftPhone.Communication
{
	#region EventArgs
	public class DisplayEventArgs : EventArgs
	{
		private string displayText;
		private int row;
		private int col;
		private bool cls;

		public string DisplayText{ get {return displayText;} }
		public int    Row{ get {return row;} }
		public int    Col{ get {return col;} }
		public bool   Cls{ get {return cls;} }

		public DisplayEventArgs(string displayText, int row, int col, bool cls)
		{
			this.displayText = displayText;
			this.row = row;
			this.col = col;
			this.cls = cls;
		}

		public override 
		string ToString()
		{
			string clearScreen = cls ? "Clear Screen, " : "";
			// The prefix, row, column and text are placed by string.Format, so text "Hi" at row 1,
			// column 5 with cls set gives DisplayEventArgs Clear Screen, [1:5] |Hi|.
			return string.Format("DisplayEventArgs {0}[{1}:{2}] |{3}|", clearScreen, this.Row, this.Col, this.DisplayText);
		}
	}

	public class LampEventArgs : EventArgs
	{
		private string id, cadence, color;
		public string Id		{get {return id;} }
		public string Cadence	{get {return cadence;} }
		public string Color		{get {return color;} }

		public LampEventArgs(string id, string cadence, string color)
		{
			this.id = id;
			this.cadence = cadence;
			this.color = color;
		}

		public override
		string ToString()
		{
			// Cadence is labelled Ipm in this output.
			return ("LampEventArgs ID: " + this.Id + " Ipm: " + this.Cadence + " Color: " + this.Color);
		}
	}

	public class MediaEventArgs : EventArgs
	{
		private string action;
		public string Action {get {return action;} }

		public MediaEventArgs(string action)
		{
			this.action = action;
		}

		public override
		string ToString()
		{
			return ("MediaEventArgs Action: " + this.Action);
		}
	}
	#endregion
}
