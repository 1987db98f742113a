/*
 * Splits a hardware address across six upper-case, two-character boxes in one bordered panel, and
 * joins their trimmed text with colons whenever the value is read. Key handlers move the caret
 * between boxes and filter out non-hex keys. Ctrl+C and Ctrl+V copy and paste the whole address
 * rather than one box. Leaving any box validates the joined value, then stores either the value in
 * the shared save table under ParmID or an error in the shared error table keyed by the panel.
 * Those tables and the ErrorProvider come from the caller through the constructor.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace CallaTor.SoftPhone.GUI.ConfigurationControl
{
	public class DeviceID : System.Windows.Forms.UserControl, IConfigControl
	{
		/// <summary>
		/// EMPTY and INVALID go to the ErrorProvider, while DEVICE_ID and BAD_PASTE are shown as
		/// help popups.
		/// </summary>
		private const string EMPTY = "This field cannot be empty!";
		private const string INVALID = "Invalid Device ID!";
		private const string DEVICE_ID = "Device ID only accepts hexadecimal numbers: 0-9 A-F";
		private const string BAD_PASTE = "The text you are trying to paste is not a properly formatted device ID.  A device ID should be of the form xx:xx:xx:xx:xx:xx, where x represents a hexadecimal digit (0-9 A-F).";

		private Label		colon5_lbl;
		private Label		colon4_lbl;
		private Label		colon3_lbl;
		private Label		colon2_lbl;
		private Label		colon1_lbl;
		/// <summary>
		/// The key handlers compare box names as strings to find the first and last groups, so
		/// renaming a box changes the edge behaviour.
		/// </summary>
		private CustomTextBox	deviceID6_tbx;
		private CustomTextBox	deviceID5_tbx;
		private CustomTextBox	deviceID4_tbx;
		private CustomTextBox	deviceID3_tbx;
		private CustomTextBox	deviceID2_tbx;
		private CustomTextBox	deviceID1_tbx;
		private TextBox		parmName;
		private Panel		deviceID_pnl;
		private ErrorProvider	errorProvider;

		private string		parmID;
		private string[]	parmValues;		// write only
		private string		parmContextID;
		private string		parmType;
		private string          parmSection;
		private Hashtable       saveHash = new Hashtable();	// <parmID,parmValue>
		private Hashtable       errorHash = new Hashtable();	// <control,error>
		/// <summary>
		/// Starts false, yet the boxes stay editable with a 3D border until ParmModifiable is
		/// assigned, because only its setter applies the flag.
		/// </summary>
		private bool            parmModifiable = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DeviceID(ErrorProvider ep, Hashtable sh, Hashtable eh)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The caller's objects replace the field initializers, so saves and errors land where
			// the caller reads them; none may be null, since validation uses them unchecked.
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

		#region Constructor and Initializer
		
		private void InitializeComponent()
		{
			this.colon5_lbl = new System.Windows.Forms.Label();
			this.colon4_lbl = new System.Windows.Forms.Label();
			this.colon3_lbl = new System.Windows.Forms.Label();
			this.colon2_lbl = new System.Windows.Forms.Label();
			this.colon1_lbl = new System.Windows.Forms.Label();
			this.deviceID6_tbx = new CustomTextBox();
			this.deviceID5_tbx = new CustomTextBox();
			this.deviceID4_tbx = new CustomTextBox();
			this.deviceID3_tbx = new CustomTextBox();
			this.deviceID2_tbx = new CustomTextBox();
			this.deviceID1_tbx = new CustomTextBox();
			this.parmName = new System.Windows.Forms.TextBox();
			this.deviceID_pnl = new System.Windows.Forms.Panel();
			this.deviceID_pnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// colon5_lbl
			// 
			this.colon5_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.colon5_lbl.Location = new System.Drawing.Point(154, 0);
			this.colon5_lbl.Name = "colon5_lbl";
			this.colon5_lbl.Size = new System.Drawing.Size(8, 16);
			this.colon5_lbl.TabIndex = 0;
			this.colon5_lbl.Text = ":";
			this.colon5_lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// colon4_lbl
			// 
			this.colon4_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.colon4_lbl.Location = new System.Drawing.Point(122, 0);
			this.colon4_lbl.Name = "colon4_lbl";
			this.colon4_lbl.Size = new System.Drawing.Size(8, 16);
			this.colon4_lbl.TabIndex = 0;
			this.colon4_lbl.Text = ":";
			this.colon4_lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// colon3_lbl
			// 
			this.colon3_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.colon3_lbl.Location = new System.Drawing.Point(90, 0);
			this.colon3_lbl.Name = "colon3_lbl";
			this.colon3_lbl.Size = new System.Drawing.Size(8, 16);
			this.colon3_lbl.TabIndex = 0;
			this.colon3_lbl.Text = ":";
			this.colon3_lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// colon2_lbl
			// 
			this.colon2_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.colon2_lbl.Location = new System.Drawing.Point(58, 0);
			this.colon2_lbl.Name = "colon2_lbl";
			this.colon2_lbl.Size = new System.Drawing.Size(8, 16);
			this.colon2_lbl.TabIndex = 0;
			this.colon2_lbl.Text = ":";
			this.colon2_lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// colon1_lbl
			// 
			this.colon1_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.colon1_lbl.Location = new System.Drawing.Point(26, 0);
			this.colon1_lbl.Name = "colon1_lbl";
			this.colon1_lbl.Size = new System.Drawing.Size(8, 16);
			this.colon1_lbl.TabIndex = 0;
			this.colon1_lbl.Text = ":";
			this.colon1_lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// deviceID6_tbx
			// 
			this.deviceID6_tbx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.deviceID6_tbx.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.deviceID6_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.deviceID6_tbx.Location = new System.Drawing.Point(162, 0);
			this.deviceID6_tbx.MaxLength = 2;
			this.deviceID6_tbx.Name = "deviceID6_tbx";
			this.deviceID6_tbx.Size = new System.Drawing.Size(24, 16);
			this.deviceID6_tbx.TabIndex = 6;
			this.deviceID6_tbx.Text = "";
			this.deviceID6_tbx.TextAlign = HorizontalAlignment.Center;
			this.deviceID6_tbx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.deviceID6_tbx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.deviceID6_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
			this.deviceID6_tbx.PasteEventHandler += new System.EventHandler(this.deviceID_tbx_PasteEventHandler);
			this.deviceID6_tbx.CopyEventHandler += new System.EventHandler(this.deviceID_tbx_CopyEventHandler);
			this.deviceID6_tbx.TextChanged += new System.EventHandler(this.OnTextChanged);
			this.deviceID6_tbx.Enter += new System.EventHandler(this.OnEnter);
			// 
			// deviceID5_tbx
			// 
			this.deviceID5_tbx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.deviceID5_tbx.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.deviceID5_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.deviceID5_tbx.Location = new System.Drawing.Point(130, 0);
			this.deviceID5_tbx.MaxLength = 2;
			this.deviceID5_tbx.Name = "deviceID5_tbx";
			this.deviceID5_tbx.Size = new System.Drawing.Size(24, 16);
			this.deviceID5_tbx.TabIndex = 5;
			this.deviceID5_tbx.Text = "";
			this.deviceID5_tbx.TextAlign = HorizontalAlignment.Center;
			this.deviceID5_tbx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.deviceID5_tbx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.deviceID5_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
			this.deviceID5_tbx.PasteEventHandler += new System.EventHandler(this.deviceID_tbx_PasteEventHandler);
			this.deviceID5_tbx.CopyEventHandler += new System.EventHandler(this.deviceID_tbx_CopyEventHandler);
			this.deviceID5_tbx.TextChanged += new System.EventHandler(this.OnTextChanged);
			this.deviceID5_tbx.Enter += new System.EventHandler(this.OnEnter);
			// 
			// deviceID4_tbx
			// 
			this.deviceID4_tbx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.deviceID4_tbx.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.deviceID4_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.deviceID4_tbx.Location = new System.Drawing.Point(98, 0);
			this.deviceID4_tbx.MaxLength = 2;
			this.deviceID4_tbx.Name = "deviceID4_tbx";
			this.deviceID4_tbx.Size = new System.Drawing.Size(24, 16);
			this.deviceID4_tbx.TabIndex = 4;
			this.deviceID4_tbx.Text = "";
			this.deviceID4_tbx.TextAlign = HorizontalAlignment.Center;
			this.deviceID4_tbx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.deviceID4_tbx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.deviceID4_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
			this.deviceID4_tbx.PasteEventHandler += new System.EventHandler(this.deviceID_tbx_PasteEventHandler);
			this.deviceID4_tbx.CopyEventHandler += new System.EventHandler(this.deviceID_tbx_CopyEventHandler);
			this.deviceID4_tbx.TextChanged += new System.EventHandler(this.OnTextChanged);
			this.deviceID4_tbx.Enter += new System.EventHandler(this.OnEnter);
			// 
			// deviceID3_tbx
			// 
			this.deviceID3_tbx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.deviceID3_tbx.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.deviceID3_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.deviceID3_tbx.Location = new System.Drawing.Point(66, 0);
			this.deviceID3_tbx.MaxLength = 2;
			this.deviceID3_tbx.Name = "deviceID3_tbx";
			this.deviceID3_tbx.Size = new System.Drawing.Size(24, 16);
			this.deviceID3_tbx.TabIndex = 3;
			this.deviceID3_tbx.Text = "";
			this.deviceID3_tbx.TextAlign = HorizontalAlignment.Center;
			this.deviceID3_tbx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.deviceID3_tbx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.deviceID3_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
			this.deviceID3_tbx.PasteEventHandler += new System.EventHandler(this.deviceID_tbx_PasteEventHandler);
			this.deviceID3_tbx.CopyEventHandler += new System.EventHandler(this.deviceID_tbx_CopyEventHandler);
			this.deviceID3_tbx.TextChanged += new System.EventHandler(this.OnTextChanged);
			this.deviceID3_tbx.Enter += new System.EventHandler(this.OnEnter);
			// 
			// deviceID2_tbx
			// 
			this.deviceID2_tbx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.deviceID2_tbx.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.deviceID2_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.deviceID2_tbx.Location = new System.Drawing.Point(34, 0);
			this.deviceID2_tbx.MaxLength = 2;
			this.deviceID2_tbx.Name = "deviceID2_tbx";
			this.deviceID2_tbx.Size = new System.Drawing.Size(24, 16);
			this.deviceID2_tbx.TabIndex = 2;
			this.deviceID2_tbx.Text = "";
			this.deviceID2_tbx.TextAlign = HorizontalAlignment.Center;
			this.deviceID2_tbx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.deviceID2_tbx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.deviceID2_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
			this.deviceID2_tbx.PasteEventHandler += new System.EventHandler(this.deviceID_tbx_PasteEventHandler);
			this.deviceID2_tbx.CopyEventHandler += new System.EventHandler(this.deviceID_tbx_CopyEventHandler);
			this.deviceID2_tbx.TextChanged += new System.EventHandler(this.OnTextChanged);
			this.deviceID2_tbx.Enter += new System.EventHandler(this.OnEnter);
			// 
			// deviceID1_tbx
			// 
			this.deviceID1_tbx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.deviceID1_tbx.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.deviceID1_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.deviceID1_tbx.Location = new System.Drawing.Point(2, 0);
			this.deviceID1_tbx.MaxLength = 2;
			this.deviceID1_tbx.Name = "deviceID1_tbx";
			this.deviceID1_tbx.Size = new System.Drawing.Size(24, 16);
			this.deviceID1_tbx.TabIndex = 1;
			this.deviceID1_tbx.Text = "";
			this.deviceID1_tbx.TextAlign = HorizontalAlignment.Center;
			this.deviceID1_tbx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.deviceID1_tbx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.deviceID1_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
			this.deviceID1_tbx.PasteEventHandler += new System.EventHandler(this.deviceID_tbx_PasteEventHandler);
			this.deviceID1_tbx.CopyEventHandler += new System.EventHandler(this.deviceID_tbx_CopyEventHandler);
			this.deviceID1_tbx.TextChanged += new System.EventHandler(this.OnTextChanged);
			this.deviceID1_tbx.Enter += new System.EventHandler(this.OnEnter);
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
			this.parmName.Size = new System.Drawing.Size(264, 16);
			this.parmName.TabIndex = 0;
			this.parmName.TabStop = false;
			this.parmName.Text = "";
			// 
			// deviceID_pnl
			// 
			this.deviceID_pnl.BackColor = System.Drawing.SystemColors.Window;
			this.deviceID_pnl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.deviceID_pnl.Controls.Add(this.deviceID1_tbx);
			this.deviceID_pnl.Controls.Add(this.deviceID2_tbx);
			this.deviceID_pnl.Controls.Add(this.deviceID3_tbx);
			this.deviceID_pnl.Controls.Add(this.deviceID4_tbx);
			this.deviceID_pnl.Controls.Add(this.deviceID5_tbx);
			this.deviceID_pnl.Controls.Add(this.deviceID6_tbx);
			this.deviceID_pnl.Controls.Add(this.colon1_lbl);
			this.deviceID_pnl.Controls.Add(this.colon2_lbl);
			this.deviceID_pnl.Controls.Add(this.colon3_lbl);
			this.deviceID_pnl.Controls.Add(this.colon4_lbl);
			this.deviceID_pnl.Controls.Add(this.colon5_lbl);
			this.deviceID_pnl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.deviceID_pnl.Location = new System.Drawing.Point(272, 6);
			this.deviceID_pnl.Name = "deviceID_pnl";
			this.deviceID_pnl.Size = new System.Drawing.Size(192, 20);
			this.deviceID_pnl.TabIndex = 1;
			// 
			// DeviceID
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.deviceID_pnl);
			this.Controls.Add(this.parmName);
			this.Name = "DeviceID";
			this.Size = new System.Drawing.Size(472, 32);
			this.deviceID_pnl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Public methods & properties

		public string ParmID
		{
			set { parmID = value; }
			get { return parmID; }
		}

		public string ParmName
		{
			set { parmName.Text = value; }
			get { return parmName.Text; }
		}

		public string ParmValue
		{
			// A value that does not split into exactly six parts leaves the boxes unchanged; a
			// null value throws on Trim.
			set { setDeviceID(value.Trim()); }
			// Always yields five colons, so six empty boxes read as ":::::".
			get { return getDeviceID(); }
		}

		public string[] ParmValues
		{
			set { parmValues = value; }
		}

		public string ParmContextID
		{
			set { parmContextID = value; }
			get { return parmContextID; }
		}

		public bool ParmModifiable
		{
			set 
			{ 
				// The field must be set first because setModifiable reads it.
				parmModifiable = value;
				setModifiable();
			}
			get { return parmModifiable; }
		}

		public string ParmType
		{
			set { parmType = value; }
			get { return parmType; }
		}

		public string ParmSection
		{
			set { parmSection = value; }
			get { return parmSection; }
		}

		#endregion

		private void OnEnter(object sender, System.EventArgs e)
		{
			((CustomTextBox)sender).SelectAll();
		}

		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) 
		{
			switch (e.KeyCode)
			{
				case Keys.Left:
					// Only at caret position 0, and never from the first box, does Left move back.
					// The caret then goes to the end of the previous group, and the type check
					// skips that step if focus landed elsewhere.
					if (((CustomTextBox)sender).SelectionStart == 0 && ((CustomTextBox)sender).Name != "deviceID1_tbx")
					{
						this.SelectNextControl((Control)sender, false, false, true, true);	// backwards
						if (ActiveControl.GetType() == typeof(CustomTextBox))
							((CustomTextBox)ActiveControl).SelectionStart = ((CustomTextBox)ActiveControl).Text.Length;
					}
					break;
				case Keys.Right:
					if (((CustomTextBox)sender).SelectionStart == ((CustomTextBox)sender).Text.Length && ((CustomTextBox)sender).Name != "deviceID6_tbx") 
					{
						this.SelectNextControl((Control)sender, true, false, true, true);	// forwards	
						if (ActiveControl.GetType() == typeof(CustomTextBox))
							((CustomTextBox)ActiveControl).SelectionLength = 0;
					}
					break;
			}
		}

		private void OnKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) 
		{
			if (e.KeyChar == 8 /*backspace*/)
			{
				// Backspace at the start of a group jumps to the end of the previous group, like
				// Left.
				if (((CustomTextBox)sender).SelectionStart == 0 && ((CustomTextBox)sender).Name != "deviceID1_tbx")
				{
					this.SelectNextControl((Control)sender, false, false, true, true);	// backwards
					if (ActiveControl.GetType() == typeof(CustomTextBox))
						((CustomTextBox)ActiveControl).SelectionStart = ((CustomTextBox)ActiveControl).Text.Length;
				}
			}
			else if (e.KeyChar == 3 /*ctrl-c*/)
			{
				// Copies all six groups, whatever is selected.
				deviceID_tbx_CopyEventHandler(this, EventArgs.Empty);
			}
			else if (e.KeyChar == 22 /*ctrl-v*/)
			{
				deviceID_tbx_PasteEventHandler(this, EventArgs.Empty);
			}
			else if (!ValidationHelper.IsHex(e.KeyChar.ToString())) 
			{				
				e.Handled = true;
				Help.ShowPopup(this, DEVICE_ID,
					this.PointToScreen(deviceID_pnl.Location + ((CustomTextBox)sender).Size + new Size(0,15)));
			}
		}

		private void OnValidating(object sender, System.ComponentModel.CancelEventArgs e) 
		{
			string error = null;

			string deviceID = ParmValue;
			// All-empty and all-zero addresses both count as not filled in.
			if (deviceID == ":::::" || deviceID == "00:00:00:00:00:00")
				error = EMPTY;
			else if (!ValidationHelper.IsMacAddress(ref deviceID)) 
				error = INVALID;

			// Remove control from hash if last error occurance was fixed
			if (errorHash.ContainsKey(deviceID_pnl))
				errorHash.Remove(deviceID_pnl);

			// Exactly one outcome is recorded, and the earlier removal keeps Hashtable.Add from
			// throwing on a duplicate panel key. e.Cancel stays false, so focus may leave an
			// invalid field.
			if (error == null)
			{
				// valid
				saveConfigControl();
			}
			else
			{
				// invalid
				errorHash.Add(deviceID_pnl, new DictionaryEntry(error, null));		
			}

			// A null error clears the icon; the icon is always on the panel, not on a single box.
			errorProvider.SetError(deviceID_pnl, error);
		}
		
		private void OnTextChanged(object sender, System.EventArgs e) 
		{
			// The focus test keeps programmatic Text changes, such as those from setDeviceID, from
			// moving focus.
			if (((CustomTextBox)sender).Focused)
			{
				// The sixth box never advances, so filling the last group keeps focus there.
				if (((CustomTextBox)sender).Name != "deviceID6_tbx" && 
					((CustomTextBox)sender).Text.Length == 2)
				{
					this.SelectNextControl(this.ActiveControl, true, false, true, true);
				}
			}
		}



		#region Other methods

		private void saveConfigControl() 
		{
			// ParmID must be set before validation, because a null Hashtable key throws.
			if (saveHash.ContainsKey(parmID))
				saveHash.Remove(parmID); 
			saveHash.Add(parmID, ParmValue);
		}

		private void setModifiable() 
		{
			if (parmModifiable) 
			{
				deviceID_pnl.BorderStyle = BorderStyle.Fixed3D;
				deviceID1_tbx.ReadOnly = false;
				deviceID2_tbx.ReadOnly = false;
				deviceID3_tbx.ReadOnly = false;
				deviceID4_tbx.ReadOnly = false;
				deviceID5_tbx.ReadOnly = false;
				deviceID6_tbx.ReadOnly = false;
			}
			else 
			{
				deviceID_pnl.BorderStyle = BorderStyle.None;
				deviceID1_tbx.ReadOnly = true;
				deviceID2_tbx.ReadOnly = true;
				deviceID3_tbx.ReadOnly = true;
				deviceID4_tbx.ReadOnly = true;
				deviceID5_tbx.ReadOnly = true;
				deviceID6_tbx.ReadOnly = true;
			}
		}

		private void setDeviceID(string deviceID)
		{
			// "0A:1B:2C:3D:4E:5F" fills the boxes "0A" through "5F"; parts are not length-checked
			// here, and MaxLength does not limit text set in code.
			string[] parts = deviceID.Split(':');
			if (parts.Length == 6)
			{
				deviceID1_tbx.Text = parts[0];
				deviceID2_tbx.Text = parts[1];
				deviceID3_tbx.Text = parts[2];
				deviceID4_tbx.Text = parts[3];
				deviceID5_tbx.Text = parts[4];
				deviceID6_tbx.Text = parts[5];
			}
		}

		private string getDeviceID()
		{
			return deviceID1_tbx.Text.Trim() + ":" +
				   deviceID2_tbx.Text.Trim() + ":" +
				   deviceID3_tbx.Text.Trim() + ":" +
				   deviceID4_tbx.Text.Trim() + ":" +
				   deviceID5_tbx.Text.Trim() + ":" +
				   deviceID6_tbx.Text.Trim();
		}
		#endregion

		private void deviceID_tbx_PasteEventHandler(object sender, EventArgs e)
		{
			// Only text-format clipboard data is considered, trimmed and upper-cased before it is
			// checked.
			if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
			{
				string text = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString().Trim().ToUpper();

				if (ValidationHelper.IsMacAddress(ref text))
				{
					// Clipboard and control access must run on the UI thread.
					System.Diagnostics.Debug.Assert(!this.InvokeRequired, "Programming error:  Invoke is required");
	
					setDeviceID(text);
				}
				else
				{
					// 17 is the length of a formatted address, so a 25-character paste is echoed
					// as 17 characters plus "...".
					if (text.Length > 17)
					{
						// truncate text if it's too long
						text = text.Substring(0, 17) + "...";
					}

					string message = BAD_PASTE + "  You pasted \"" + text + "\".";						
					Help.ShowPopup(this, message,
						this.PointToScreen(deviceID_pnl.Location + new Size(0,15)));
				}

			}
		}

		private void deviceID_tbx_CopyEventHandler(object sender, EventArgs e)
		{
			// Passing true keeps the data on the clipboard after the application exits; partly
			// filled fields copy as, for example, "0A:1B::::".
			Clipboard.SetDataObject(getDeviceID(), true);
		}

	}
}
