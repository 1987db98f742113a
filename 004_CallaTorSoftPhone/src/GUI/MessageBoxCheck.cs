/*
 * Shows a resizable message dialog with an icon, read-only rich text, one or two buttons and a
 * check box. ShowDialog first asks the AppPref store whether the message with this unique ID
 * should be shown to the current Windows user. If not, it returns DefaultDialogResult without
 * displaying anything. When the form closes with the box checked, the closing handler records the
 * ID and user name so later calls skip it. CurrentButtonStyle rewires button visibility, captions,
 * accept and cancel roles and result values, so set it before showing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using CydeLia;
using System.Security.Principal;

namespace CallaTor.SoftPhone.GUI
{
	/// <summary>
	/// Button1 is the right-hand button and always plays the cancel role; Button2 sits to its left
	/// and is visible only in two-button styles.
	/// </summary>
	public class MessageBoxCheck : System.Windows.Forms.Form
	{
        private System.Windows.Forms.CheckBox checkBox1;
        private AppPref database;
        /// <summary>
        /// Key under which the suppression is stored, paired with the Windows user name.
        /// </summary>
        private string uniqueID;

        public enum ButtonStyle {OK, CLOSE, OK_CANCEL, YES_NO, GENERIC_1_BUTTON, GENERIC_2_BUTTON};
        private MessageBoxCheck.ButtonStyle currentStyle = MessageBoxCheck.ButtonStyle.OK;
        private System.Windows.Forms.Button Button1;
        private System.Windows.Forms.Button Button2;
        private System.Windows.Forms.PictureBox iconArea;
        private System.Windows.Forms.RichTextBox textArea;

        /// <summary>
        /// Result ShowDialog returns when the stored preference hides the dialog; UpdateButtonStyle
        /// also resets it for some styles.
        /// </summary>
        private System.Windows.Forms.DialogResult defaultDialogResult = DialogResult.OK;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public MessageBoxCheck(AppPref appPref, string uniqueIdentifier)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Both arguments are kept as given; ShowDialog and the closing handler use them.
            uniqueID = uniqueIdentifier;
            database = appPref;
            // Applies the OK style that CurrentButtonStyle reports until another is set.
            UpdateButtonStyle(currentStyle);
          
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MessageBoxCheck));
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.Button1 = new System.Windows.Forms.Button();
            this.Button2 = new System.Windows.Forms.Button();
            this.iconArea = new System.Windows.Forms.PictureBox();
            this.textArea = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox1.Location = new System.Drawing.Point(8, 441);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(320, 24);
            this.checkBox1.TabIndex = 1;
            // 
            // Button1
            // 
            this.Button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Button1.Location = new System.Drawing.Point(617, 441);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(88, 24);
            this.Button1.TabIndex = 0;
            this.Button1.Text = "Cancel";
            // 
            // Button2
            // 
            this.Button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Button2.Location = new System.Drawing.Point(521, 441);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(88, 24);
            this.Button2.TabIndex = 2;
            this.Button2.Text = "OK";

            // 
            // iconArea
            // 
            this.iconArea.Location = new System.Drawing.Point(16, 16);
            this.iconArea.Name = "iconArea";
            this.iconArea.Size = new System.Drawing.Size(32, 32);
            this.iconArea.TabIndex = 3;
            this.iconArea.TabStop = false;
            // 
            // textArea
            // 
            this.textArea.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textArea.AutoSize = true;
            this.textArea.BackColor = System.Drawing.SystemColors.Control;
            this.textArea.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textArea.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.textArea.Location = new System.Drawing.Point(64, 16);
            this.textArea.Name = "textArea";
            this.textArea.ReadOnly = true;
            this.textArea.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.textArea.Size = new System.Drawing.Size(641, 417);
            this.textArea.TabIndex = 4;
            this.textArea.Text = "";
            // 
            // MessageBoxCheck
            // 
            this.AcceptButton = this.Button1;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.CancelButton = this.Button1;
            this.ClientSize = new System.Drawing.Size(712, 472);
            this.Controls.Add(this.textArea);
            this.Controls.Add(this.iconArea);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.checkBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(800, 600);
            this.MinimumSize = new System.Drawing.Size(720, 520);
            this.Name = "MessageBoxCheck";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MessageBoxCheck_Closing);
            this.SizeChanged += new System.EventHandler(this.MessageBoxCheck_SizeChanged);
            this.Load += new System.EventHandler(this.MessageBoxCheck_Load);
            this.ResumeLayout(false);

		}
		#endregion

        private void MessageBoxCheck_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
           // Runs on every close, whichever button or the window's close box ended it. Only a
           // checked box writes the suppression, and an unchecked box never clears an existing
           // one.
           if (checkBox1.Checked)
           {
                // The user name comes from the same WindowsIdentity source ShowDialog uses, so the
                // stored key matches the later lookup.
                WindowsIdentity identity1 = WindowsIdentity.GetCurrent();
                string username = identity1.Name.ToString();
                database.dontShowDialog(uniqueID,username);
           }
        }

        private void MessageBoxCheck_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Hides Form.ShowDialog(owner) rather than overriding it, so the preference check runs
        /// only when called through a MessageBoxCheck reference. A Form reference, or ShowDialog()
        /// without an owner, goes straight to the base method.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            DialogResult result = defaultDialogResult;
            bool showDialog = true;
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            string username = identity.Name.ToString();
            showDialog = database.shouldShowDialog(uniqueID,username);
         
            // A false answer skips the form and returns defaultDialogResult: OK for single-button
            // styles, or Yes after YES_NO.
            if (showDialog)
            {
                result = base.ShowDialog(owner);
            }

            return result;
        }


        private void MessageBoxCheck_SizeChanged(object sender, System.EventArgs e)
        {
        }   

        public string TextArea
        {
            get
            {
                return (textArea.Text);
            }
            set
            {
                // Null is ignored and the current text is kept; the other text properties follow
                // the same rule.
                if (null != value)
                {
                    textArea.Text = value;
                }
                
            }
        }

        public string CheckBoxText
        {
            get
            {
                return (checkBox1.Text);
            }
            set
            {
                if (null != value)
                {
                    checkBox1.Text = value;
                }
                
            }
        }

        public string TitleBarText
        {
            get
            {
                return (this.Text);
            }
            set
            {
                if (null != value)
                {
                    this.Text = value;
                }
                
            }
        }

        public string Button1Text
        {
            get
            {
                return (Button1.Text);
            }
            set
            {
                if (null != value)
                {
                    Button1.Text = value;
                }
                
            }
        }

        public string Button2Text
        {
            get
            {
                return (Button2.Text);
            }
            set
            {
                if (null != value)
                {
                    Button2.Text = value;
                }
                
            }
        }

        public MessageBoxCheck.ButtonStyle CurrentButtonStyle
        {
            get
            {
                return (currentStyle);
            }
            set
            {
                // UpdateButtonStyle also changes captions, button results and the default result,
                // and the previous style it returns is discarded here.
                UpdateButtonStyle(value);
            }
        }

        public DialogResult DefaultDialogResult
        {
            get
            {
                return (defaultDialogResult);
            }
            set
            {
                // Setting this after CurrentButtonStyle overrides the default the style chose; a
                // value set before can be overwritten by single-button, OK_CANCEL and YES_NO
                // styles.
                defaultDialogResult = value;
            }
        }

        public Icon MessageAreaIcon
        {
            set
            {
                // Converts the icon to a bitmap for the 32x32 picture box; there is no getter.
                iconArea.Image = value.ToBitmap();
            }
        }

        protected bool isSingleButtonStyle(MessageBoxCheck.ButtonStyle style)
        {
            bool result = false;

            // OK, CLOSE and GENERIC_1_BUTTON are single-button styles; every other style shows
            // both buttons.
            switch (style)
            {
                case MessageBoxCheck.ButtonStyle.OK:
                case MessageBoxCheck.ButtonStyle.CLOSE:
                case MessageBoxCheck.ButtonStyle.GENERIC_1_BUTTON:
                    result = true;
					break;
				default:
					break;
            }
			
			return (result);
        }

        protected MessageBoxCheck.ButtonStyle UpdateButtonStyle(MessageBoxCheck.ButtonStyle newStyle)
        {
            // Returns the style that was in effect before this change.
            MessageBoxCheck.ButtonStyle result = currentStyle;

            currentStyle = newStyle;

            // With one button, Button1 acts as both accept and cancel and returns OK, so Enter and
            // Esc both give OK.
            if (isSingleButtonStyle(newStyle))
            {
                Button2.Visible = false;
                AcceptButton = Button1;
                CancelButton = Button1;
                Button1.DialogResult = DialogResult.OK;
                defaultDialogResult = DialogResult.OK;
            }
            else
            {
                // With two buttons, Button2 accepts and returns OK, and Button1 cancels.
                Button2.Visible = true;
                AcceptButton = Button2;
                CancelButton = Button1;
                Button1.DialogResult = DialogResult.Cancel;
                Button2.DialogResult = DialogResult.OK;
            }

            switch (newStyle)
            {
                case MessageBoxCheck.ButtonStyle.OK:
                    Button1.Text = "OK";
                    break;

                case MessageBoxCheck.ButtonStyle.CLOSE:
                    Button1.Text = "Close";
                    break;

                case MessageBoxCheck.ButtonStyle.OK_CANCEL:
                    Button1.Text = "Cancel";
                    Button2.Text = "OK";
                    defaultDialogResult = DialogResult.OK;
                    break;

                // YES_NO then changes both results, so Enter gives Yes and Esc gives No.
                case MessageBoxCheck.ButtonStyle.YES_NO:
                    Button1.Text = "No";
                    Button2.Text = "Yes";
                    defaultDialogResult = DialogResult.Yes;
                    Button1.DialogResult = DialogResult.No;
                    Button2.DialogResult = DialogResult.Yes;
                    break;

                // Generic styles keep whatever captions the buttons already have, whether from the
                // style before (OK from the constructor) or set through Button1Text and Button2Text.
                case MessageBoxCheck.ButtonStyle.GENERIC_1_BUTTON:
                    // Button1.Text stays as it is
                    break;

                case MessageBoxCheck.ButtonStyle.GENERIC_2_BUTTON:
                    // Button1 and Button2 text stay as they are.
                    break;
            }

            return (result);
        }

        public void setSize(int width, int height)
        {
            // Height is set before Width, and the form clamps both to its MinimumSize and
            // MaximumSize.
            this.Height = height;
            this.Width = width;
        }

        public void setSize(int width, int height, int minWidth, int minHeight)
        {
            Size minumumSize = new Size(minWidth,minHeight);
            // The minimum is applied before the size, so the new size is checked against the new
            // bound.
            this.MinimumSize = minumumSize;
            this.Height = height;
            this.Width = width;
        }

        public void setSize(int width, int height, int minWidth, int minHeight, int maxWidth, int maxHeight)
        {
            Size minumumSize = new Size(minWidth, minHeight);
            Size maximumSize = new Size(maxWidth, maxHeight);
            // Both bounds are applied before the size, for the same reason.
            this.MinimumSize = minumumSize;
            this.MaximumSize = maximumSize;
            this.Height = height;
            this.Width = width;
        }

        public void loadFromStream(Stream stream, RichTextBoxStreamType dataType)
        {
            // A null stream is ignored and the current text is kept; otherwise the whole content
            // is replaced from the stream in the given format.
            if (null != stream)
            {
                textArea.LoadFile(stream, dataType);
            }
        }

        public float ZoomFactor
        {
            get
            {
                // Passes straight through to the rich text box's zoom.
                return textArea.ZoomFactor;
            }
            set
            {
                textArea.ZoomFactor = value;
            }
        }
	}
}
