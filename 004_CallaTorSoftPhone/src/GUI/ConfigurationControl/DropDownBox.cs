// ***************
// * DESCRIPTION *
// ***************
//
// The class "DropDownBox" is a .NET UserControl that supports a label on the left and a
// dropdown list box on the right.  Mainly used for supporting sound device selection, the 
// parameter information can be passed in through "Properties", which consists of indicators, 
// whether the box contents are modifiable (Enabled), parameter name and type.
//

using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace CallaTor.SoftPhone.GUI.ConfigurationControl
{
	/// <summary>
	/// A labelled drop-down setting that, when its list loses focus, writes the chosen value into a
	/// shared save table under ParmID, but only while it is modifiable.
	/// </summary>
	public class DropDownBox : System.Windows.Forms.UserControl, IConfigControl
	{
		private System.Windows.Forms.ComboBox parmValue;
		private System.Windows.Forms.TextBox parmName;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Collections.Hashtable saveHash = new System.Collections.Hashtable();
		private System.Collections.Hashtable errorHash = new System.Collections.Hashtable();
		private string parmID;
		private string parmContextID;
		private string parmType;
		private string parmSection;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Stores the caller's error provider and tables in place of the field defaults, so values
		/// saved here land in the caller's table.
		/// </summary>
		public DropDownBox(System.Windows.Forms.ErrorProvider ep, System.Collections.Hashtable sh, System.Collections.Hashtable eh)
		{
			InitializeComponent();
			errorProvider = ep;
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
			// Throws a NullReferenceException when nothing is selected, because SelectedItem is
			// then null.
			get { return parmValue.SelectedItem.ToString(); }
			set { parmValue.SelectedItem = value; }
		}

		public string[] ParmValues
		{
			set
			{
				// Clearing the items drops the selection, so ParmValue must be set after
				// ParmValues.
				parmValue.Items.Clear();
				parmValue.Items.AddRange(value);
			}
		}

		public string ParmContextID
		{
			get { return parmContextID; }
			set { parmContextID = value; }
		}

		public bool ParmModifiable
		{
			// Maps to the combo box's Enabled state, which the designer sets to false, so nothing
			// is saved until this is set true.
			get { return parmValue.Enabled; }
			set { parmValue.Enabled = value; }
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

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.parmValue = new System.Windows.Forms.ComboBox();
			this.parmName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// parmValue
			// 
			this.parmValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.parmValue.Enabled = false;
			this.parmValue.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.parmValue.Location = new System.Drawing.Point(272, 5);
			this.parmValue.MaxDropDownItems = 10;
			this.parmValue.Name = "parmValue";
			this.parmValue.Size = new System.Drawing.Size(152, 24);
			this.parmValue.TabIndex = 1;
			this.parmValue.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
			// 
			// parmName
			// 
			this.parmName.BackColor = System.Drawing.SystemColors.Window;
			this.parmName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.parmName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.parmName.Location = new System.Drawing.Point(0, 10);
			this.parmName.MaxLength = 120;
			this.parmName.Name = "parmName";
			this.parmName.ReadOnly = true;
			this.parmName.Size = new System.Drawing.Size(256, 16);
			this.parmName.TabIndex = 0;
			this.parmName.TabStop = false;
			this.parmName.Text = "";
			// 
			// DropDownBox
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.parmName);
			this.Controls.Add(this.parmValue);
			this.Name = "DropDownBox";
			this.Size = new System.Drawing.Size(448, 32);
			this.ResumeLayout(false);
		}
		#endregion

		private void saveConfigControl()
		{
			// The old entry is removed first because Hashtable.Add throws on a duplicate key.
			// ParmID must be non-null, or ContainsKey throws.
			if (saveHash.ContainsKey(parmID)) saveHash.Remove(parmID);
			// With no selection, the earlier entry is dropped and none is added.
			if (parmValue.SelectedItem != null)
			{
				saveHash.Add(parmID, parmValue.SelectedItem.ToString());
			}
		}

		private void OnValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Validating runs when focus leaves the list. The event is never cancelled, so focus
			// always moves on.
			if (ParmModifiable) saveConfigControl();
		}

	}
}
