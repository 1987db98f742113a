/*
 * The program's main window. It opens the application preferences before anything reads them,
 * places itself where it was last closed, and saves the preferences with its location when it
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CydeLia;

namespace CallaTor.SoftPhone.GUI
{
	public class MainForm : Form
	{
		/// <summary>
		/// Opened in the constructor, so every reader finds the stored values.
		/// </summary>
		public AppPref appPref;

		public MainForm()
		{
			appPref = new AppPref();
			appPref.openPreferences();

			this.Text = "CallaTor 8602";
			this.Icon = new Icon(typeof(MainForm), "Icons.App.ico");
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.ClientSize = new Size(640, 420);
			this.StartPosition = FormStartPosition.Manual;
			this.Location = new Point(appPref.lastLocationXpos, appPref.lastLocationYpos);
			MakeSureFormIsOnScreen();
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
			appPref.lastLocationXpos = this.Left;
			appPref.lastLocationYpos = this.Top;
			appPref.savePreferences();
			base.OnFormClosed(e);
		}
	}
}
