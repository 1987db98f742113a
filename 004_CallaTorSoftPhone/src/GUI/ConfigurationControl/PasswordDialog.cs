/*
 * Modal dialog that collects a new password twice and closes with OK only when both entries match,
 * after which the caller reads Password. Both boxes mask input and cap it at nine characters. The
 * OK handler sets DialogResult itself, so a mismatch or a declined blank password keeps the dialog
 * open. Cancel and Escape close it with Cancel through the button's preset result.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace CallaTor.SoftPhone.GUI.ConfigurationControl
{
    public class PasswordDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button okay_btn;
        private System.Windows.Forms.Button cancel_btn;
        private System.Windows.Forms.Label password_lbl;
        private System.Windows.Forms.Label confirm_lbl;
        private System.Windows.Forms.TextBox password_tbx;
        private System.Windows.Forms.TextBox confirm_tbx;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        public PasswordDialog()
        {
            //
            // Required for Windows Form Designer support
            //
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
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.okay_btn = new System.Windows.Forms.Button();
            this.cancel_btn = new System.Windows.Forms.Button();
            this.password_lbl = new System.Windows.Forms.Label();
            this.confirm_lbl = new System.Windows.Forms.Label();
            this.password_tbx = new System.Windows.Forms.TextBox();
            this.confirm_tbx = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // okay_btn
            // 
            this.okay_btn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okay_btn.Location = new System.Drawing.Point(56, 92);
            this.okay_btn.Name = "okay_btn";
            this.okay_btn.TabIndex = 3;
            this.okay_btn.Text = "OK";
            this.okay_btn.Click += new System.EventHandler(this.okay_btn_Click);
            // 
            // cancel_btn
            // 
            this.cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_btn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancel_btn.Location = new System.Drawing.Point(144, 92);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.TabIndex = 4;
            this.cancel_btn.Text = "Cancel";
            // 
            // password_lbl
            // 
            this.password_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.password_lbl.Location = new System.Drawing.Point(40, 24);
            this.password_lbl.Name = "password_lbl";
            this.password_lbl.Size = new System.Drawing.Size(88, 20);
            this.password_lbl.TabIndex = 0;
            this.password_lbl.Text = "New Password:";
            this.password_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // confirm_lbl
            // 
            this.confirm_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.confirm_lbl.Location = new System.Drawing.Point(16, 56);
            this.confirm_lbl.Name = "confirm_lbl";
            this.confirm_lbl.Size = new System.Drawing.Size(112, 20);
            this.confirm_lbl.TabIndex = 0;
            this.confirm_lbl.Text = "Confirm Password:";
            this.confirm_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // password_tbx
            // 
            this.password_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.password_tbx.Location = new System.Drawing.Point(136, 24);
            this.password_tbx.MaxLength = 9;
            this.password_tbx.Name = "password_tbx";
            this.password_tbx.PasswordChar = '*';
            this.password_tbx.Size = new System.Drawing.Size(64, 20);
            this.password_tbx.TabIndex = 1;
            this.password_tbx.Text = "";
            this.password_tbx.Enter += new System.EventHandler(this.OnEnter);
            // 
            // confirm_tbx
            // 
            this.confirm_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.confirm_tbx.Location = new System.Drawing.Point(136, 56);
            this.confirm_tbx.MaxLength = 9;
            this.confirm_tbx.Name = "confirm_tbx";
            this.confirm_tbx.PasswordChar = '*';
            this.confirm_tbx.Size = new System.Drawing.Size(64, 20);
            this.confirm_tbx.TabIndex = 2;
            this.confirm_tbx.Text = "";
            this.confirm_tbx.Enter += new System.EventHandler(this.OnEnter);
            // 
            // PasswordDialog
            // 
            this.AcceptButton = this.okay_btn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancel_btn;
            this.ClientSize = new System.Drawing.Size(226, 120);
            this.Controls.Add(this.confirm_tbx);
            this.Controls.Add(this.password_tbx);
            this.Controls.Add(this.confirm_lbl);
            this.Controls.Add(this.password_lbl);
            this.Controls.Add(this.cancel_btn);
            this.Controls.Add(this.okay_btn);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Password";
            this.ResumeLayout(false);

        }
        #endregion		

        #region Events
        /// <summary>
        /// Both text boxes share this handler. Selecting all on entry lets retyped text replace the
        /// old text instead of adding to it.
        /// </summary>
        private void OnEnter(object sender, EventArgs e)
        {
            ((System.Windows.Forms.TextBox)sender).SelectAll();
        }
        private void okay_btn_Click(object sender, System.EventArgs e)
        {
            if (password_tbx.Text == confirm_tbx.Text)
            {
                // Two empty boxes count as a match, so a blank password needs an explicit Yes. No
                // returns without a result and puts focus back in the first box.
                if (password_tbx.Text == string.Empty)
                {
                    DialogResult result = MessageBox.Show(this, "Are you sure you want to set a blank password?",
                                    "CallaTor 8602", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == System.Windows.Forms.DialogResult.No)
                    {
                        password_tbx.Focus();
                        return;
                    }
                }
                // Setting the form's DialogResult closes the modal dialog and returns OK to
                // ShowDialog.
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, "Invalid Password:  Passwords do not match!",
                                "CallaTor 8602", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Both boxes are cleared so the user enters the pair again from the start.
                password_tbx.Text = string.Empty;
                confirm_tbx.Text = string.Empty;
                password_tbx.Focus();
            }
        }
        #endregion

        #region External Access Layer
        [Category("Data")]
        public string Password
        {
            // Reads the live text box, so the value is meaningful only after the dialog has
            // returned OK.
            get
            {
                return password_tbx.Text;
            }
        }
        #endregion
    }
}
