/*
 * The program's main window: the phone face. It opens the application preferences before anything
 * reads them, shows the six-line display with its soft keys, the call keys and the feature keys,
 * and places itself where it was last closed. It is the phone's connection to the engine
 * (MainForm.Connection.cs) and the phone status that the lamps drive (MainForm.PhoneStatus.cs).
 * Closing it saves the preferences with its location.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CydeLia;

namespace CallaTor.SoftPhone.GUI
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Opened in the constructor, so every reader finds the stored values.
		/// </summary>
		public AppPref appPref;

		private SixLineDisplay display;
		private ToolTip tip;
		/// <summary>The keys of this window by their key id, for the lamps.</summary>
		private Dictionary<string, Key> keys = new Dictionary<string, Key>();
		private Key[] callKeys;

		private static readonly Rectangle displayArea = new Rectangle(150, 74, 350, 132);

		public MainForm()
		{
			appPref = new AppPref();
			appPref.openPreferences();

			this.Text = "CallaTor 8602";
			this.Icon = new Icon(typeof(MainForm), "Icons.App.ico");
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.BackColor = Color.FromArgb(48, 52, 58);
			this.ClientSize = new Size(640, 380);
			this.StartPosition = FormStartPosition.Manual;
			this.Location = new Point(appPref.lastLocationXpos, appPref.lastLocationYpos);

			tip = new ToolTip();
			display = new SixLineDisplay();
			Controls.Add(display);

			Image[] images = LoadKeyImages();
			callKeys = new Key[] {
				AddKey(KeyMap.CALL1, "CALL 1", 40, 250, images),
				AddKey(KeyMap.CALL2, "CALL 2", 150, 250, images),
				AddKey(KeyMap.CALL3, "CALL 3", 260, 250, images),
				AddKey(KeyMap.CALL4, "CALL 4", 370, 250, images),
				AddKey(KeyMap.IC, "IC", 480, 250, images),
			};
			AddKey(KeyMap.MUTE, "MUTE", 20, 320, images);
			AddKey(KeyMap.DND, "DND", 120, 320, images);
			AddKey(KeyMap.REDIAL, "REDIAL", 220, 320, images);
			AddKey(KeyMap.MSG, "MSG", 320, 320, images);
			AddKey(KeyMap.FWD, "FWD", 420, 320, images);
			AddKey(KeyMap.ANSWER, "ANSWER", 520, 320, images);

			MakeSureFormIsOnScreen();
			ShowConnectionState();
		}

		private static Image[] LoadKeyImages()
		{
			Image up, down, over, disabled;
			ImageLoader.LoadImage(out up, "Key Up.png");
			ImageLoader.LoadImage(out down, "Key Down.png");
			ImageLoader.LoadImage(out over, "Key Mouse Over.png");
			ImageLoader.LoadImage(out disabled, "Key Disabled.png");
			return new Image[] { up, down, over, disabled };
		}

		/// <summary>Places a key with its caption above it, and keeps it for its lamp.</summary>
		private Key AddKey(string id, string caption, int x, int y, Image[] images)
		{
			Key key = new Key(id);
			key.SetImages(images[0], images[1], images[2], images[3]);
			key.Location = new Point(x, y);
			tip.SetToolTip(key, caption);
			Label label = new Label();
			label.Text = caption;
			label.ForeColor = Color.Gainsboro;
			label.BackColor = Color.Transparent;
			label.Font = new Font("Arial", 9, FontStyle.Bold);
			label.TextAlign = ContentAlignment.BottomCenter;
			label.Bounds = new Rectangle(x - 10, y - 18, key.Width + 20, 16);
			Controls.Add(label);
			Controls.Add(key);
			keys[id] = key;
			return key;
		}

		/// <summary>The screen of the six-line display, behind its rows and soft keys.</summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			using (Brush screen = new SolidBrush(Color.FromArgb(196, 212, 176)))
				e.Graphics.FillRectangle(screen, displayArea);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The window's handle exists from here on, so the link can post its events to it.
			Connect();
		}

		/// <summary>
		/// Moves the window, where needed, so that it lies wholly inside the working area of the
		/// screen it is nearest to.
		/// </summary>
		public void MakeSureFormIsOnScreen()
		{
			Rectangle area = Screen.GetWorkingArea(this);
			this.Left = Math.Max(area.Left, Math.Min(this.Left, area.Right - this.Width));
			this.Top = Math.Max(area.Top, Math.Min(this.Top, area.Bottom - this.Height));
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (linkCheck != null) linkCheck.Dispose();
			CloseLink(null);
			appPref.lastLocationXpos = this.Left;
			appPref.lastLocationYpos = this.Top;
			appPref.savePreferences();
			base.OnFormClosed(e);
		}
	}
}
