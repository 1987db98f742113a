/*
 * Small modal dialog holding a public text box, capped at ten characters, that callers hook into
 * and position against; OK and Cancel set the dialog result, and Enter and Esc trigger them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CallaTor.SoftPhone.GUI
{
	public class SetLabel : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox NewLabel;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;

		private System.ComponentModel.Container components = null;

		public SetLabel()
		{
			InitializeComponent();
		}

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.NewLabel = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ok = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // NewLabel
            // 
            this.NewLabel.AutoSize = false;
            this.NewLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NewLabel.ForeColor = System.Drawing.SystemColors.MenuText;
            this.NewLabel.Location = new System.Drawing.Point(67, 9);
            this.NewLabel.MaxLength = 10;
            this.NewLabel.Name = "NewLabel";
            this.NewLabel.Size = new System.Drawing.Size(163, 28);
            this.NewLabel.TabIndex = 0;
            this.NewLabel.Text = "";
            this.NewLabel.WordWrap = false;
            this.NewLabel.Enter += new System.EventHandler(this.NewLabel_Enter);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "Label:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ok
            // 
            this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok.Location = new System.Drawing.Point(19, 46);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(96, 28);
            this.ok.TabIndex = 1;
            this.ok.Text = "OK";
            // 
            // cancel
            // 
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(134, 46);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(96, 28);
            this.cancel.TabIndex = 2;
            this.cancel.Text = "Cancel";
            // 
            // SetLabel
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(242, 83);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NewLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetLabel";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Set Label";
            this.ResumeLayout(false);

		}
		#endregion

		private void NewLabel_Enter(object sender, System.EventArgs e)
		{
			NewLabel.SelectAll();
		}

		protected override void OnLoad(EventArgs e)
		{
			// Focuses the box on load, and its Enter handler selects all, so typing replaces the
			// old label.
			ActiveControl = NewLabel;
			base.OnLoad(e);
		}
	}
}
