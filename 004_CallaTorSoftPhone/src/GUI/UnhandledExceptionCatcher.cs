/*
 * Shows error text in a read-only box on a fixed dialog and lets the user save the same text to a
 * file. Both the shown and the saved text are built as messageHeader + exceptionMessage +
 * messageFooter, so a change to the header or footer affects both. The constructor and
 * setExceptionMessage set the message and ignore null, and Save Details writes the text through a
 * save dialog.
 */
namespace CallaTor.SoftPhone.GUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	using System.IO;
	using CallaTor.SoftPhone.GUI;

	public class UnhandledExceptionCatcher : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox exceptionInfo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Label backgroundBlue;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.Container components = null;
		private string messageHeader = "";
		private string exceptionMessage = "";
		private string messageFooter = "";

		public UnhandledExceptionCatcher(System.String exceptionText)
		{
			InitializeComponent();
			if (exceptionText != null)
			{
				exceptionMessage = exceptionText;
			}
			exceptionInfo.Text = messageHeader + exceptionMessage + messageFooter;
		}

		/// <summary>
		/// Replaces the stored message rather than adding to it, and refreshes the box at once;
		/// null leaves both unchanged.
		/// </summary>
		public void setExceptionMessage(string newMessage)
		{
			if (newMessage != null)
			{
				exceptionMessage = newMessage;
				exceptionInfo.Text = messageHeader + exceptionMessage + messageFooter;
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// closeButton is both AcceptButton and CancelButton, so Enter and Esc both close the
		/// dialog with DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.exceptionInfo = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.closeButton = new System.Windows.Forms.Button();
			this.saveButton = new System.Windows.Forms.Button();
			this.backgroundBlue = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// exceptionInfo
			// 
			this.exceptionInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.exceptionInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.exceptionInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.exceptionInfo.Location = new System.Drawing.Point(56, 64);
			this.exceptionInfo.Name = "exceptionInfo";
			this.exceptionInfo.ReadOnly = true;
			this.exceptionInfo.Size = new System.Drawing.Size(536, 248);
			this.exceptionInfo.TabIndex = 0;
			this.exceptionInfo.Text = "";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.LightGray;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(516, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "The 8602 has encountered an unrecoverable error and must shut down.";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.LightGray;
			this.label2.Location = new System.Drawing.Point(16, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(50, 18);
			this.label2.TabIndex = 2;
			this.label2.Text = "Details:";
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(488, 328);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(96, 24);
			this.closeButton.TabIndex = 3;
			this.closeButton.Text = "Close";
			// 
			// saveButton
			// 
			this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.saveButton.Location = new System.Drawing.Point(384, 328);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(96, 24);
			this.saveButton.TabIndex = 4;
			this.saveButton.Text = "Save Details";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// backgroundBlue
			// 
			this.backgroundBlue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.backgroundBlue.BackColor = System.Drawing.Color.LightGray;
			this.backgroundBlue.Location = new System.Drawing.Point(0, 0);
			this.backgroundBlue.Name = "backgroundBlue";
			this.backgroundBlue.Size = new System.Drawing.Size(592, 56);
			this.backgroundBlue.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label3.BackColor = System.Drawing.Color.LightGray;
			this.label3.Location = new System.Drawing.Point(0, 320);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(592, 40);
			this.label3.TabIndex = 6;
			// 
			// UnhandledExceptionCatcher
			// 
			this.AcceptButton = this.closeButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(592, 360);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.exceptionInfo);
			this.Controls.Add(this.backgroundBlue);
			this.Controls.Add(this.label3);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "UnhandledExceptionCatcher";
			this.Text = "CallaTor 8602 - Critical Error";
			this.ResumeLayout(false);

		}

		private void saveButton_Click(object sender, System.EventArgs e)
		{
			System.IO.StreamWriter exceptOut;

			try
			{
				string filter = "Text Files (*.txt)|*.txt";
				DialogResult result;
				SaveFileDialog dlg = new SaveFileDialog();
				
				dlg.ValidateNames =  true;
				// Suggests the desktop and a fixed file name; AddExtension with DefaultExt adds
				// .txt when the typed name has no extension.
				dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				dlg.FileName = "Unrecoverable 8602 Error.txt";
				dlg.AddExtension = true;
				dlg.CheckPathExists = true;
				dlg.DefaultExt = "txt";
				dlg.Filter = filter;
				
				result = dlg.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					// The false argument overwrites an existing file instead of appending to it.
					using (exceptOut = new System.IO.StreamWriter(dlg.FileName,false))
					{
						exceptOut.Write(messageHeader+exceptionMessage+messageFooter);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure in the dialog or in the write is reported with its message, and the
				// details stay on screen so they can be copied.
				MessageBox.Show(this,"Sorry, another error occurred while trying to save the debug information.  You can copy-and-paste"+
					" the text into a blank document yourself if necessary, however.  Simply highlight the error text and save it into a blank notepad or wordpad document." + Environment.NewLine + Environment.NewLine +
					"Error Details:\r\n" + ex.Message, "CallaTor 8602", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}


		}


	}
}
