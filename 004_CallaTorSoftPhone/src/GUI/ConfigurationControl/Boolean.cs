/*
 * Presents one on/off setting as a checkbox and, when the checkbox is validated, writes its state
 * as "enabled" or "disabled" into a pending-settings table shared with the caller, keyed by the
 * parameter ID. The caller passes in the shared tables and error provider through the constructor,
 * then fills the Parm properties before use. ParmID must be set before validation can fire, since
 * it is the table key. Settings marked non-modifiable are never written.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CallaTor.SoftPhone.GUI.ConfigurationControl
{
	/// <summary>
	/// Configuration control for an enabled/disabled parameter.
	/// </summary>
	public class Boolean : System.Windows.Forms.UserControl, IConfigControl
	{
        private System.Windows.Forms.CheckBox boolean_cbx;
        private System.Windows.Forms.ErrorProvider errorProvider;
		private string parmID;
		private string[] parmValues;
		private string parmContextID;
		private string parmType;
		private string		parmSection;
        private Hashtable saveHash = new Hashtable();
        private Hashtable errorHash = new Hashtable();

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Boolean(ErrorProvider ep, Hashtable sh, Hashtable eh)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
 
            errorProvider = ep;
            // Keeps a reference to the caller's table, not a copy, so entries written by
            // saveConfigControl are seen by the caller and by every other control given the same
            // table.
            saveHash = sh;
            errorHash = eh;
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.boolean_cbx = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // boolean_cbx
            // 
            this.boolean_cbx.BackColor = System.Drawing.SystemColors.Window;
            this.boolean_cbx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.boolean_cbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.boolean_cbx.Location = new System.Drawing.Point(0, 4);
            this.boolean_cbx.Name = "boolean_cbx";
            this.boolean_cbx.Size = new System.Drawing.Size(328, 24);
            this.boolean_cbx.TabIndex = 1;
            this.boolean_cbx.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
            // 
            // Boolean
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.boolean_cbx);
            this.Name = "Boolean";
            this.Size = new System.Drawing.Size(352, 32);
            this.ResumeLayout(false);

		}
		#endregion

        #region External Access Layer
        public string ParmID
        {
            get
            {
                return parmID;
            }
            set
            {
                parmID = value;
            }
        }
        public string ParmName
        {
            get
            {
                return boolean_cbx.Text;
            }
            set
            {
                boolean_cbx.Text = value;
            }
        }
        public string ParmValue
        {
            get
            {
                // Maps the check state to the same two strings that saveConfigControl writes.
                if (boolean_cbx.Checked) return "enabled"; else return "disabled";
            }
            set
            {
                // Exact, case-sensitive match: "Enabled", null or any other text leaves the box
                // unchecked, which then reads back as "disabled".
                if (value == "enabled")
                    boolean_cbx.Checked = true;
                else
                    boolean_cbx.Checked = false;
            }
        }

        public string[] ParmValues
        {
            set
            {
                parmValues = value;
            }
        }
        public string ParmContextID
        {
            get
            {
                return parmContextID;
            }
            set
            {
                parmContextID = value;
            }
        }
        public bool ParmModifiable
        {
            get
            {
                return boolean_cbx.Enabled;
            }
            set
            {
                // A disabled checkbox also stops OnValidating from saving, so a non-modifiable
                // setting never enters the save table.
                boolean_cbx.Enabled = value;
            }
        }
        public string ParmType
        {
            get
            {
                return parmType;
            }
            set
            {
                parmType = value;
            }
        }
        public string ParmSection
        {
            get
            {
                return parmSection;
            }
            set
            {
                parmSection = value;
            }
        }
        #endregion

        #region configuration control section
        private void saveConfigControl()
        {
            // Hashtable.Add throws on an existing key, so any earlier entry for this parameter is
            // removed first and the latest validation wins. For example, enabled then disabled
            // leaves one entry, "disabled". A null parmID would make ContainsKey throw.
            if (saveHash.ContainsKey(parmID))
                saveHash.Remove(parmID);

            string newValue = "disabled";
            if (boolean_cbx.Checked)
                newValue = "enabled";
            saveHash.Add(parmID, newValue);
        }
        #endregion

        #region UI event handler
        private void OnValidating(object sender, CancelEventArgs e)
        {
            // Runs on every validation of the checkbox, such as focus leaving it, and records the
            // state even when it matches the loaded value.
            if (ParmModifiable)
                saveConfigControl();
        }
        #endregion
	}
}
