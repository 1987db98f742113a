/*
 * Configuration control for a PASSWORD parameter: its name and a button that opens
 * PasswordDialog. A password entered twice alike is written into the pending-settings table shared
 * with the caller, keyed by the parameter ID, so that OK sends it. The password itself is never
 * shown.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace CallaTor.SoftPhone.GUI.ConfigurationControl
{
	public class Password : System.Windows.Forms.UserControl, IConfigControl
	{
		private Label parmName;
		private Button change_btn;
		private Hashtable saveHash;
		private string parmID;
		private string parmValue;
		private string parmContextID;
		private string parmType;
		private string parmSection;

		public Password(Hashtable sh)
		{
			saveHash = sh;

			parmName = new Label();
			parmName.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			parmName.Location = new Point(0, 8);
			parmName.Size = new Size(248, 16);
			parmName.Name = "parmName";

			change_btn = new Button();
			change_btn.Location = new Point(256, 4);
			change_btn.Size = new Size(120, 23);
			change_btn.Name = "change_btn";
			change_btn.Text = "Change Password...";
			change_btn.Click += new EventHandler(change_btn_Click);

			this.BackColor = SystemColors.Window;
			this.Controls.Add(parmName);
			this.Controls.Add(change_btn);
			this.Name = "Password";
			this.Size = new Size(472, 32);
		}

		public string ParmID
		{
			get { return parmID; }
			set { parmID = value; }
		}

		public string ParmName
		{
			get { return parmName.Text; }
			set { parmName.Text = value; }
		}

		public string ParmValue
		{
			get { return parmValue; }
			set { parmValue = value; }
		}

		public string[] ParmValues
		{
			set { }
		}

		public string ParmContextID
		{
			get { return parmContextID; }
			set { parmContextID = value; }
		}

		public bool ParmModifiable
		{
			get { return change_btn.Enabled; }
			set { change_btn.Enabled = value; }
		}

		public string ParmType
		{
			get { return parmType; }
			set { parmType = value; }
		}

		public string ParmSection
		{
			get { return parmSection; }
			set { parmSection = value; }
		}

		private void change_btn_Click(object sender, EventArgs e)
		{
			using (PasswordDialog dialog = new PasswordDialog())
			{
				if (dialog.ShowDialog(this.FindForm()) == DialogResult.OK)
				{
					parmValue = dialog.Password;
					saveHash[parmID] = parmValue;
				}
			}
		}
	}
}
