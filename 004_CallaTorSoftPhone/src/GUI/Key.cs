/*
 * A phone key. Clicking it with the left button, or PerformClick, sends <key id="ID"/> over the
 * engine link that the main window hands to Link, so a key works even when it sits on no form. A
 * key can also show its lamp: steady, blinking, winking or off, in the lamp's colour.
 */
using System;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Forms;
using CallaTor.SoftPhone.Communication;

namespace CallaTor.SoftPhone.GUI
{
	public class Key : CallaTor.GUI.ImageButton
	{
		/// <summary>The engine link that every key sends through; null while there is none.</summary>
		public static LocalComm Link;

		/// <summary>Shared blink clock of all lamps: one tick every 250 ms.</summary>
		private static Timer blinkTimer;
		private static int blinkTick;
		private static event EventHandler BlinkTick;

		private readonly string keyId;
		private string lampCadence = "F";
		private Color lampColor = Color.Red;

		public Key(string id)
		{
			keyId = id;
			Name = id;
		}

		/// <summary>
		/// When set, a click plays the key tone, ClickSound.wav beside the program, if it is
		/// there.
		/// </summary>
		public bool PlayAudio;

		public void PerformClick()
		{
			OnClick(EventArgs.Empty);
		}

		protected override void OnClick(EventArgs e)
		{
			// Only the left button presses a key; the right one opens a key's menu.
			MouseEventArgs mouse = e as MouseEventArgs;
			if (mouse != null && mouse.Button != MouseButtons.Left) return;
			base.OnClick(e);
			if (PlayAudio)
			{
				string tone = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ClickSound.wav");
				if (File.Exists(tone))
				{
					try { new SoundPlayer(tone).Play(); }
					catch (Exception) { }
				}
			}
			string command = "<key id=\"" + keyId + "\"/>";
			LogMsg(LogErrEnum.ErrorLogType.DBG, "Key pressed: " + command);
			if (Link != null && Link.Command != null)
				Link.Command(command);
		}

		/// <summary>
		/// Shows the lamp with an ECP cadence: N steady, B blinking, I winking (briefly off), F or
		/// OFF dark.
		/// </summary>
		public void SetLamp(string cadence, string color)
		{
			lampCadence = cadence;
			Color c = Color.FromName(color);
			lampColor = c.IsKnownColor ? c : Color.Orange;
			if (blinkTimer == null)
			{
				blinkTimer = new Timer();
				blinkTimer.Interval = 250;
				blinkTimer.Tick += delegate { blinkTick++; if (BlinkTick != null) BlinkTick(null, EventArgs.Empty); };
				blinkTimer.Start();
			}
			BlinkTick -= OnBlinkTick;
			if (cadence == "B" || cadence == "I")
				BlinkTick += OnBlinkTick;
			Invalidate();
		}

		public string LampCadence
		{
			get { return lampCadence; }
		}

		/// <summary>Whether the lamp is lit at this moment of its cadence.</summary>
		private bool LampLit
		{
			get
			{
				switch (lampCadence)
				{
					case "N": return true;
					case "B": return (blinkTick / 2) % 2 == 0;
					case "I": return blinkTick % 4 != 0;
					default: return false;
				}
			}
		}

		private void OnBlinkTick(object sender, EventArgs e)
		{
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (LampLit)
			{
				using (Brush brush = new SolidBrush(lampColor))
					e.Graphics.FillRectangle(brush, Width - 12, 3, 8, 5);
			}
		}

		protected override void Dispose(bool disposing)
		{
			BlinkTick -= OnBlinkTick;
			base.Dispose(disposing);
		}
	}
}
