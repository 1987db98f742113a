/*
 * Draws a key whose label lives in a named string property of the preferences object, reached by
 * reflection and saved on every change. Its context menu relabels the key through the SetLabel
 * dialog, which edits the label live, or forwards Review and Program to temporary keys. Those two
 * menu items are enabled or disabled as phone status events arrive. OnSizeChanged fixes the text
 * centre and the width limit that the label check and OnPaint both use.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using CydeLia;

namespace CallaTor.SoftPhone.GUI
{
	public class ProgKey : Key
	{
        private string label;
        private IPhoneStatus phoneStatus;
        private AppPref appPref;
		private MethodInfo setLabel;
        /// <summary>
        /// Both stay zero until OnSizeChanged sees a region and a non-empty size.
        /// </summary>
        private PointF center;
		private int width;
		private Font font;
		private ToolTip tt;
        private MenuItem reviewChoice;
        private MenuItem programChoice;

        public string Label
		{
			get { return label; }
			// Writes through the reflected preference setter and saves at once, so each keystroke
			// in the label dialog is persisted. The tooltip shows only for an empty label.
			set
			{
				label = value;
				setLabel.Invoke(appPref, new object[] {label});
				appPref.savePreferences();
                if (label.Length == 0)
                {
                    tt.SetToolTip(this, "Programmable Key");
                }
                else
                {
                    tt.RemoveAll();
                }
			}
        }

        /// <summary>
        /// tt and setLabel must exist before the first Label assignment, which uses both and also
        /// saves preferences once.
        /// </summary>
        public ProgKey(string id, IPhoneStatus ps, AppPref ap, string labelPropertyName)
            : base(id)
		{
            phoneStatus = ps;
            phoneStatus.SPLampOnChanged += new EventHandler(phoneStatus_SPLampOnChanged);
            phoneStatus.ConnectionStatusChanged += new EventHandler(phoneStatus_ConnectionStatusChanged);
            appPref = ap;
			tt = new ToolTip();
			setLabel = ap.GetType().GetProperty(labelPropertyName).GetSetMethod();
			Label = ap.GetType().GetProperty(labelPropertyName).GetValue(ap, null) as string;
            reviewChoice = new MenuItem("Review", new EventHandler(Review_Click));
            programChoice = new MenuItem("Program", new EventHandler(Program_Click));
            MenuItem[] menuItems = 
			{
				new MenuItem("Set Label", new EventHandler(SetLabel_Click)),
                reviewChoice,
                programChoice
			};
			ContextMenu = new ContextMenu(menuItems);
			font = new Font("Arial", 11, FontStyle.Bold, GraphicsUnit.Pixel);
            ProcessCurrentPhoneStatus();
            PlayAudio = true;
		}

        private void ProcessCurrentPhoneStatus()
        {
            // Review and Program work only while connected with the speaker lamp off; Set Label is
            // always available.
            if (phoneStatus.ConnectionStatus != ConnectionState.connected || phoneStatus.SPLampOn)
            {
                reviewChoice.Enabled = false;
                programChoice.Enabled = false;
            }
            else
            {
                reviewChoice.Enabled = true;
                programChoice.Enabled = true;
            }
        }

        private void phoneStatus_SPLampOnChanged(object sender, EventArgs e)
        {
            ProcessCurrentPhoneStatus();
        }

        private void phoneStatus_ConnectionStatusChanged(object sender, EventArgs e)
        {
            ProcessCurrentPhoneStatus();
        }

        private void SetLabel_Click(object sender, EventArgs e)
		{
			// The dialog edits Label live, so Cancel restores this copy.
			string label = Label;
			SetLabel setLabel = new SetLabel();
            setLabel.StartPosition = FormStartPosition.Manual;
            // Puts the dialog to the right of the key with its text box level with the key's top,
            // then pulls it left to fit the working area.
            setLabel.Location = new Point(FindForm().Location.X + Location.X + Width,
            FindForm().Location.Y + Location.Y - setLabel.NewLabel.Location.Y);
            if (setLabel.Right > Screen.GetWorkingArea(setLabel).Right)
            {
                setLabel.Left = Screen.GetWorkingArea(setLabel).Right - setLabel.Width;
            }
			// Hooked before Text is set so a non-empty label is checked at once.
			setLabel.NewLabel.TextChanged += new EventHandler(NewLabel_TextChanged);
			setLabel.NewLabel.Text = label;
            setLabel.TopMost = FindForm().TopMost;
			if (setLabel.ShowDialog(this.FindForm()) == DialogResult.Cancel)
				Label = label;
			setLabel.Dispose();
		}

        private void Review_Click(object sender, EventArgs e)
        {
            new Key(KeyMap.REVIEW).PerformClick();
        }

        private void Program_Click(object sender, EventArgs e)
        {
            new Key(KeyMap.PROGRAM).PerformClick();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Size != Size.Empty && Region != null)
            {
                Graphics g = Graphics.FromHwnd(Handle);
                RectangleF r = Region.GetBounds(g);
                g.Dispose();
                center = new PointF(r.X + r.Width / 2, r.Y + r.Height / 2 - 1);
                width = (int)r.Width - 4;
            }
        }

		private void NewLabel_TextChanged(object sender, EventArgs e)
		{
			TextBox textBox = sender as TextBox;

			Graphics g = Graphics.FromHwnd(Handle);
			// The added i keeps trailing spaces, which MeasureString skips, in the measured width.
			SizeF size = g.MeasureString(textBox.Text + "i", font);
			size.Width -= g.MeasureString("i", font).Width;
			g.Dispose();
			Size ceiling = Size.Ceiling(size);
			// At or past the limit the box takes no more characters and turns red, else it allows
			// one more. For example, a limit of 60 and text 61 wide freezes MaxLength. While width
			// is still 0, every text counts as too wide.
			if (ceiling.Width >= width)
			{
				textBox.MaxLength = textBox.Text.Length;
				textBox.ForeColor = Color.Red;
			}
			else
			{
				textBox.MaxLength = textBox.Text.Length + 1;
				textBox.ForeColor = SystemColors.WindowText;
			}
			Label = textBox.Text;
			Invalidate();
		}

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
 
            Brush brush = new SolidBrush(Color.Black);
            SizeF s = g.MeasureString(label, font);
            PointF p = new PointF(center.X - s.Width / 2 - 1, center.Y - s.Height / 2);
            RectangleF r = new RectangleF(p, s);
            // Drops the text one pixel while the pressed image shows.
            if (BackgroundImage == PressedImage)
            {
                r.Offset(0, 1);
            }

            g.DrawString(label, font, brush, r);
            brush.Dispose();
        }
	}
}
