/*
 * Demo mode of the main window (the GUIonly command-line argument): instead of connecting to the
 * engine, the window shows the GUIonly form beside the phone face and acts as connected. The
 * form's boxes stand in for the engine's display and lamp messages and go through the same
 * handlers: Line1-2 are display rows 1-2, Choice1-8 the soft-key choices (odd on the left, even
 * on the right), the hold, ringing, recalling and On Call boxes the call keys' lamps, and DND,
 * messages waiting and Engaging CP the DND, MSG and SP lamps. A held call lights its key steady
 * amber, a recalling one winks amber, a ringing one blinks green; the active call (On Call) and
 * then an outside call ringing take the first call keys that hold no call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CallaTor.SoftPhone.Communication;

namespace CallaTor.SoftPhone.GUI
{
	public partial class MainForm
	{
		private GUIonly demo;

		/// <summary>Makes the window start in demo mode; call it before the window is shown.</summary>
		public void StartDemo()
		{
			demo = new GUIonly();
		}

		private void ShowDemo()
		{
			foreach (TextBox box in DemoRows()) box.TextChanged += new EventHandler(demo_Changed);
			foreach (CheckBox box in new CheckBox[] { demo.Call1OnHold, demo.Call2OnHold, demo.Call3OnHold, demo.Call4OnHold,
				demo.ICOnHold, demo.CallRinging, demo.ICRinging, demo.Call1Recalling, demo.ICRecalling, demo.OnCall,
				demo.DND, demo.MsgsWaiting, demo.SPLampOn })
				box.CheckedChanged += new EventHandler(demo_Changed);
			demo.Owner = this;
			int height = demo.ClientSize.Height;
			demo.Show();
			// Mono keeps the outer height on showing, so the title bar takes its share of the
			// client area; the form is sized again, and placed only after that, or the loss stays.
			demo.ClientSize = new Size(demo.ClientSize.Width, height);
			demo.Location = new Point(Right, Top);
			SetStatus(ConnectionState.connected);
			demo_Changed(demo, EventArgs.Empty);
		}

		private TextBox[] DemoRows()
		{
			return new TextBox[] { demo.Line1, demo.Line2, demo.Choice1, demo.Choice2, demo.Choice3, demo.Choice4,
				demo.Choice5, demo.Choice6, demo.Choice7, demo.Choice8 };
		}

		/// <summary>Shows the whole state of the demo form, as the engine would send it.</summary>
		private void demo_Changed(object sender, EventArgs e)
		{
			// There is no link in demo mode, so the messages come from the absent link.
			TextBox[] rows = DemoRows();
			link_DisplayEvent(link, new DisplayEventArgs(rows[0].Text.PadRight(16), 1, 0, false));
			link_DisplayEvent(link, new DisplayEventArgs(rows[1].Text.PadRight(16), 2, 0, false));
			for (int row = 3; row <= 6; row++)
			{
				string left = rows[2 * row - 4].Text, right = rows[2 * row - 3].Text;
				// Two spaces at least part the left choice from the right-justified right one.
				string text = right.Length == 0 ? left : left.PadRight(Math.Max(16 - right.Length, left.Length + 2)) + right;
				link_DisplayEvent(link, new DisplayEventArgs(text.PadRight(16), row, 0, false));
			}

			string[] lamps = new string[callKeys.Length];
			CheckBox[] held = { demo.Call1OnHold, demo.Call2OnHold, demo.Call3OnHold, demo.Call4OnHold, demo.ICOnHold };
			for (int i = 0; i < held.Length; i++) lamps[i] = held[i].Checked ? "N amber" : null;
			if (demo.Call1Recalling.Checked) lamps[0] = "I amber";
			if (demo.ICRecalling.Checked) lamps[4] = "I amber";
			if (demo.ICRinging.Checked) lamps[4] = "B green";
			int free = Array.IndexOf(lamps, null, 0, 4);
			if (demo.OnCall.Checked && free >= 0) { lamps[free] = "N green"; free = Array.IndexOf(lamps, null, 0, 4); }
			if (demo.CallRinging.Checked && free >= 0) lamps[free] = "B green";
			for (int i = 0; i < lamps.Length; i++)
			{
				string[] lamp = (lamps[i] ?? "F red").Split(' ');
				link_LampEvent(link, new LampEventArgs(callKeys[i].Name, lamp[0], lamp[1]));
			}
			link_LampEvent(link, new LampEventArgs(KeyMap.DND, demo.DND.Checked ? "N" : "F", "red"));
			link_LampEvent(link, new LampEventArgs(KeyMap.MSG, demo.MsgsWaiting.Checked ? "N" : "F", "red"));
			link_LampEvent(link, new LampEventArgs(SPLAMP, demo.SPLampOn.Checked ? "N" : "F", "green"));
		}
	}
}
