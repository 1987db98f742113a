/*
 * Shows a read-only parameter name beside four three-digit boxes that together hold a dotted IPv4
 * address. Key handlers allow only digits and move focus between boxes after three digits, on a
 * dot or space, and on Left, Right or Backspace at a box edge. When a box loses focus,
 * OnValidating checks that box, then the joined address. A valid address is written to the shared
 * save table under ParmID; an error goes to the error table keyed by the value panel and is shown
 * on the ErrorProvider. Copy and paste move the whole address through the clipboard.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace CallaTor.SoftPhone.GUI.ConfigurationControl
{
	/// <summary>
	/// Configuration control for editing an IP address in four parts.
	/// </summary>
	public class IPAddress : System.Windows.Forms.UserControl, IConfigControl
	{
		//
		// String constants
		//
		private const string EMPTY = "This field cannot be empty!";
		private const string INVALID = "Invalid IP Address!";
		/// <summary>
		/// Popup text shown when a key other than a digit or a handled control key is typed.
		/// </summary>
		private const string IP_ADDRESS = "IP Address only accepts digits: 0-9";
		private const string BAD_PASTE = 
			"The text you are trying to paste is not a properly formatted IP address.";
		
		//
		// Text boxes
		//
		private System.Windows.Forms.TextBox parmName;
		private System.Windows.Forms.Panel parmValue_pnl;
		private CallaTor.SoftPhone.GUI.ConfigurationControl.CustomTextBox serverIPAddr4_tbx;
		private System.Windows.Forms.Label serverIP_dot2_lbl;
		private System.Windows.Forms.Label serverIP_dot1_lbl;
		private CallaTor.SoftPhone.GUI.ConfigurationControl.CustomTextBox serverIPAddr3_tbx;
		private CallaTor.SoftPhone.GUI.ConfigurationControl.CustomTextBox serverIPAddr2_tbx;
		private CallaTor.SoftPhone.GUI.ConfigurationControl.CustomTextBox serverIPAddr1_tbx;
		private System.Windows.Forms.Label serverIP_dot3_lbl;
		private System.Windows.Forms.ErrorProvider errorProvider;

		/// <summary>
		/// Both tables are replaced by the constructor arguments; saveHash maps ParmID to the
		/// dotted address, errorHash maps the value panel to a DictionaryEntry holding the error
		/// text.
		/// </summary>
		private System.Collections.Hashtable saveHash = new Hashtable();
		private System.Collections.Hashtable errorHash = new Hashtable();

		private string parmID;					// internal parameter ID value
		private string[] parmValues;			// parameter value
		private string parmContextID;			// GCM configuration point
		private bool parmModifiable = false;	// is parameter modifiable
		private string parmType;
		private string parmSection;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Passed to ValidationHelper.IsIpAddress by both validation and paste.
		/// </summary>
		private bool allowZeros = true;

		/// <summary>
		/// Constructor
		/// </summary>
		public IPAddress(ErrorProvider ep, Hashtable sh, Hashtable eh)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// The provider and tables belong to the caller, so every entry written here is visible
			// to it.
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public bool AllowZeros
		{
			get{return allowZeros;}
			set{allowZeros = value;}
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.parmName = new System.Windows.Forms.TextBox();
            this.parmValue_pnl = new System.Windows.Forms.Panel();
            this.serverIP_dot3_lbl = new System.Windows.Forms.Label();
            this.serverIPAddr1_tbx = new CallaTor.SoftPhone.GUI.ConfigurationControl.CustomTextBox();
            this.serverIPAddr2_tbx = new CallaTor.SoftPhone.GUI.ConfigurationControl.CustomTextBox();
            this.serverIPAddr3_tbx = new CallaTor.SoftPhone.GUI.ConfigurationControl.CustomTextBox();
            this.serverIP_dot1_lbl = new System.Windows.Forms.Label();
            this.serverIP_dot2_lbl = new System.Windows.Forms.Label();
            this.serverIPAddr4_tbx = new CallaTor.SoftPhone.GUI.ConfigurationControl.CustomTextBox();
            this.parmValue_pnl.SuspendLayout();
            this.SuspendLayout();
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
            // parmValue_pnl
            // 
            this.parmValue_pnl.BackColor = System.Drawing.SystemColors.Window;
            this.parmValue_pnl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.parmValue_pnl.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.serverIP_dot3_lbl,
                                                                                        this.serverIPAddr1_tbx,
                                                                                        this.serverIPAddr2_tbx,
                                                                                        this.serverIPAddr3_tbx,
                                                                                        this.serverIP_dot1_lbl,
                                                                                        this.serverIP_dot2_lbl,
                                                                                        this.serverIPAddr4_tbx});
            this.parmValue_pnl.Location = new System.Drawing.Point(272, 6);
            this.parmValue_pnl.Name = "parmValue_pnl";
            this.parmValue_pnl.Size = new System.Drawing.Size(164, 20);
            this.parmValue_pnl.TabIndex = 1;
            // 
            // serverIP_dot3_lbl
            // 
            this.serverIP_dot3_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.serverIP_dot3_lbl.Location = new System.Drawing.Point(118, 0);
            this.serverIP_dot3_lbl.Name = "serverIP_dot3_lbl";
            this.serverIP_dot3_lbl.Size = new System.Drawing.Size(8, 16);
            this.serverIP_dot3_lbl.TabIndex = 0;
            this.serverIP_dot3_lbl.Text = ".";
            this.serverIP_dot3_lbl.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // serverIPAddr1_tbx
            // 
            this.serverIPAddr1_tbx.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.serverIPAddr1_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.serverIPAddr1_tbx.Location = new System.Drawing.Point(0, 0);
            this.serverIPAddr1_tbx.MaxLength = 3;
            this.serverIPAddr1_tbx.Name = "serverIPAddr1_tbx";
            this.serverIPAddr1_tbx.Size = new System.Drawing.Size(34, 16);
            this.serverIPAddr1_tbx.TabIndex = 1;
            this.serverIPAddr1_tbx.Text = "";
            this.serverIPAddr1_tbx.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.serverIPAddr1_tbx.PasteEventHandler += new System.EventHandler(this.serverIPAddr_tbx_PasteEventHandler);
            this.serverIPAddr1_tbx.CopyEventHandler += new System.EventHandler(this.serverIPAddr_tbx_CopyEventHandler);
            this.serverIPAddr1_tbx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.serverIPAddr1_tbx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
            this.serverIPAddr1_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
            this.serverIPAddr1_tbx.TextChanged += new System.EventHandler(this.OnTextChanged);
            this.serverIPAddr1_tbx.Enter += new System.EventHandler(this.OnEnter);
            // 
            // serverIPAddr2_tbx
            // 
            this.serverIPAddr2_tbx.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.serverIPAddr2_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.serverIPAddr2_tbx.Location = new System.Drawing.Point(42, 0);
            this.serverIPAddr2_tbx.MaxLength = 3;
            this.serverIPAddr2_tbx.Name = "serverIPAddr2_tbx";
            this.serverIPAddr2_tbx.Size = new System.Drawing.Size(34, 16);
            this.serverIPAddr2_tbx.TabIndex = 2;
            this.serverIPAddr2_tbx.Text = "";
            this.serverIPAddr2_tbx.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.serverIPAddr2_tbx.PasteEventHandler += new System.EventHandler(this.serverIPAddr_tbx_PasteEventHandler);
            this.serverIPAddr2_tbx.CopyEventHandler += new System.EventHandler(this.serverIPAddr_tbx_CopyEventHandler);
            this.serverIPAddr2_tbx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.serverIPAddr2_tbx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
            this.serverIPAddr2_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
            this.serverIPAddr2_tbx.TextChanged += new System.EventHandler(this.OnTextChanged);
            this.serverIPAddr2_tbx.Enter += new System.EventHandler(this.OnEnter);
            // 
            // serverIPAddr3_tbx
            // 
            this.serverIPAddr3_tbx.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.serverIPAddr3_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.serverIPAddr3_tbx.Location = new System.Drawing.Point(84, 0);
            this.serverIPAddr3_tbx.MaxLength = 3;
            this.serverIPAddr3_tbx.Name = "serverIPAddr3_tbx";
            this.serverIPAddr3_tbx.Size = new System.Drawing.Size(34, 16);
            this.serverIPAddr3_tbx.TabIndex = 3;
            this.serverIPAddr3_tbx.Text = "";
            this.serverIPAddr3_tbx.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.serverIPAddr3_tbx.PasteEventHandler += new System.EventHandler(this.serverIPAddr_tbx_PasteEventHandler);
            this.serverIPAddr3_tbx.CopyEventHandler += new System.EventHandler(this.serverIPAddr_tbx_CopyEventHandler);
            this.serverIPAddr3_tbx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.serverIPAddr3_tbx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
            this.serverIPAddr3_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
            this.serverIPAddr3_tbx.TextChanged += new System.EventHandler(this.OnTextChanged);
            this.serverIPAddr3_tbx.Enter += new System.EventHandler(this.OnEnter);
            // 
            // serverIP_dot1_lbl
            // 
            this.serverIP_dot1_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.serverIP_dot1_lbl.Location = new System.Drawing.Point(34, 0);
            this.serverIP_dot1_lbl.Name = "serverIP_dot1_lbl";
            this.serverIP_dot1_lbl.Size = new System.Drawing.Size(8, 16);
            this.serverIP_dot1_lbl.TabIndex = 0;
            this.serverIP_dot1_lbl.Text = ".";
            this.serverIP_dot1_lbl.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // serverIP_dot2_lbl
            // 
            this.serverIP_dot2_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.serverIP_dot2_lbl.Location = new System.Drawing.Point(76, 0);
            this.serverIP_dot2_lbl.Name = "serverIP_dot2_lbl";
            this.serverIP_dot2_lbl.Size = new System.Drawing.Size(8, 16);
            this.serverIP_dot2_lbl.TabIndex = 0;
            this.serverIP_dot2_lbl.Text = ".";
            this.serverIP_dot2_lbl.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // serverIPAddr4_tbx
            // 
            this.serverIPAddr4_tbx.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.serverIPAddr4_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.serverIPAddr4_tbx.Location = new System.Drawing.Point(126, 0);
            this.serverIPAddr4_tbx.MaxLength = 3;
            this.serverIPAddr4_tbx.Name = "serverIPAddr4_tbx";
            this.serverIPAddr4_tbx.Size = new System.Drawing.Size(34, 16);
            this.serverIPAddr4_tbx.TabIndex = 4;
            this.serverIPAddr4_tbx.Text = "";
            this.serverIPAddr4_tbx.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.serverIPAddr4_tbx.PasteEventHandler += new System.EventHandler(this.serverIPAddr_tbx_PasteEventHandler);
            this.serverIPAddr4_tbx.CopyEventHandler += new System.EventHandler(this.serverIPAddr_tbx_CopyEventHandler);
            this.serverIPAddr4_tbx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.serverIPAddr4_tbx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
            this.serverIPAddr4_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
            this.serverIPAddr4_tbx.TextChanged += new System.EventHandler(this.OnTextChanged);
            this.serverIPAddr4_tbx.Enter += new System.EventHandler(this.OnEnter);
            // 
            // IPAddress
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.parmValue_pnl,
                                                                          this.parmName});
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "IPAddress";
            this.Size = new System.Drawing.Size(448, 32);
            this.parmValue_pnl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		
		#region Setters/getters
		public string ParmID
		{
			get {return parmID;}
			set {parmID = value;}
		}
		public string ParmName
		{
			get {return parmName.Text;}
			set {parmName.Text = value;}
		}
		public string ParmValue
		{
			get {return getIPAddress();}
			// A null value throws at Trim; a value that does not split into four parts leaves the
			// boxes unchanged.
			set {setIPAddress(value.Trim());}
		}
		public string[] ParmValues
		{
			set {parmValues = value;}
		}
		public string ParmContextID
		{
			get {return parmContextID;}
			set {parmContextID = value;}
		}
		public bool ParmModifiable
		{
			get {return parmModifiable;}
			set 
			{
				parmModifiable = value;
				 // Until this setter runs, the boxes stay editable with the designer's 3D border.
				 setModifiable();
			}
		}
		public string ParmType
		{
			get{return parmType;}
			set{parmType = value;}
		}
		public string ParmSection
		{
			get{return parmSection;}
			set{parmSection = value;}
		}
		#endregion

		#region Events
		/// <summary>
		/// Runs when one box loses focus; that box alone is checked for empty or non-digit text
		/// before the whole address is checked.
		/// </summary>
		private void OnValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string errorText = null;
			string s = ((CustomTextBox) sender).Text;
			//
			// check for empty field
			//
			if (s == string.Empty)
			{
				errorText = EMPTY;
			} 
				//
				// make sure text is digits
				//
			else 
			{
				for (int i=0; i<s.Length; i++)
				{
					if (!Char.IsDigit(s[i])) 
					{
						errorText = INVALID;
						break;
					}
				}
			}
            
			//
			//	if no errors yet, validate entire ip address
			//
			if (errorText==null)
			{
				((CustomTextBox) sender).Text = System.Convert.ToInt32(s).ToString();
				// The box was just rewritten as a plain number, so "007" becomes "7"; with at most
				// three digits the conversion cannot overflow. Other boxes may still be empty, so
				// "7..." fails IsIpAddress.
				string ipAddr = ParmValue;
				
				if (ipAddr == "...")
					errorText = EMPTY;
				else if (!ValidationHelper.IsIpAddress(ipAddr, allowZeros))
					errorText = INVALID;
			}

			//
			// remove this error from the Hashtable
			//
			if (errorHash.ContainsKey(parmValue_pnl))
				errorHash.Remove(parmValue_pnl);

			//
			// If no error, persist the parameter.  If error, track it
			//
			if (errorText == null)  
			{
				saveConfigControl();
			} 
			else  
			{
				// The Remove above keeps this Add from throwing on a duplicate key, so at most one
				// error is held for the whole address.
				errorHash.Add(parmValue_pnl, 
					new DictionaryEntry(errorText, null)); 
			}
			// A null errorText clears the error icon on the panel.
			errorProvider.SetError(parmValue_pnl, errorText); 
		}
		/// <summary>
		/// The Focused check keeps text set by code, as in setIPAddress, from moving focus unless
		/// that box has focus.
		/// </summary>
		private void OnTextChanged(object sender, System.EventArgs e)
		{
			// Did text box contents trigger this event?
			if (((CustomTextBox)sender).Focused && ((CustomTextBox)sender).Text.Length == 3)
				IPAddress_AutoTab(sender as Control);
		}
		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Left:
					// SelectNextControl wraps, so the name check stops Left in the first box from
					// jumping to the fourth; the caret is placed at the end of the previous box.
					if (((CustomTextBox)sender).SelectionStart == 0 &&
						((CustomTextBox)sender).Name != "serverIPAddr1_tbx")
					{
						SelectNextControl((Control)sender, false, false, true, true);
						if (ActiveControl.GetType() == typeof(CustomTextBox))
							((CustomTextBox)ActiveControl).SelectionStart =
								((CustomTextBox) ActiveControl).Text.Length;
					}
					break;
				case Keys.Right:
					if (((CustomTextBox)sender).SelectionStart ==
						((CustomTextBox)sender).Text.Length &&
						((CustomTextBox)sender).Name != "serverIPAddr4_tbx")
					{
						// Moving forward clears any selection in the next box; the fourth box is
						// excluded so focus does not wrap to the first.
						SelectNextControl((Control)sender, true, false, true, true);
						if (ActiveControl.GetType() == typeof(CustomTextBox))
							((CustomTextBox) ActiveControl).SelectionLength = 0;
					}
					break;
			}
		}
		private void OnKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			switch (e.KeyChar) 
			{
				case (Char)Keys.Back:
					// Backspace at the start of a box behaves like Left, moving to the end of the
					// previous box.
					if (((CustomTextBox)sender).SelectionStart == 0 &&
						((CustomTextBox)sender).Name != "serverIPAddr1_tbx")
					{
						SelectNextControl((Control)sender, false, false, true, true);
						if (ActiveControl.GetType() == typeof(CustomTextBox))
							((CustomTextBox)ActiveControl).SelectionStart =
								((CustomTextBox) ActiveControl).Text.Length;
					}
					break;
				case (char)Keys.Space:
				case '.':
					// Space and dot are never inserted; they advance only when digits sit before
					// the caret, so a dot in an empty box does not skip it.
					e.Handled = true;
					if (((CustomTextBox)sender).SelectionStart > 0)
						IPAddress_AutoTab(sender as Control);
					break;
				// Characters 3 and 22 are produced by Ctrl+C and Ctrl+V and act on the whole
				// address, not the single box.
				case (Char)3:	// Ctrl+C
					serverIPAddr_tbx_CopyEventHandler(this, EventArgs.Empty);
					break;
				case (Char)22:	// Ctrl+V
					serverIPAddr_tbx_PasteEventHandler(this, EventArgs.Empty);
					break;
				default:
					if (!Char.IsDigit(e.KeyChar)) 
					{
						e.Handled = true;
						// The popup sits below the panel, offset by the box size plus 15 pixels:
						// panel (272,6) plus box 34x16 plus 15 gives (306,37) before conversion to
						// screen coordinates.
						Help.ShowPopup(this, IP_ADDRESS, PointToScreen(
							parmValue_pnl.Location + 
							((CustomTextBox) sender).Size +
							new Size(0,15)));
					}
					break;
			}
		}
		/// <summary>
		/// Selecting all lets new digits replace the part instead of being refused by MaxLength 3.
		/// </summary>
		private void OnEnter(object sender, System.EventArgs e)
		{
			((CustomTextBox) sender).SelectAll();
		}
		/// <summary>
		/// Shift focus when appropriate.
		/// </summary>
		/// <param name="sender"></param>
		private void IPAddress_AutoTab(Control sender)
		{
			// Box names are compared as text, so renaming a box changes these edge rules.
			if (sender.Name != "serverIPAddr4_tbx")
			{
				SelectNextControl(sender, true, false, true, true);
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Replaces any earlier value; parmID must be set first because a Hashtable rejects a null
		/// key.
		/// </summary>
		private void saveConfigControl()
		{
			if (saveHash.ContainsKey(this.parmID)) 
				saveHash.Remove(this.parmID);
			saveHash.Add(parmID, ParmValue); 
		}
		private void setModifiable()
		{
			if (parmModifiable)
			{
				parmValue_pnl.BorderStyle = BorderStyle.Fixed3D;
				serverIPAddr1_tbx.ReadOnly = false;
				serverIPAddr2_tbx.ReadOnly = false;       
				serverIPAddr3_tbx.ReadOnly = false;
				serverIPAddr4_tbx.ReadOnly = false;
			} 
			else 
			{
				parmValue_pnl.BorderStyle = BorderStyle.None;
				serverIPAddr1_tbx.ReadOnly = true;
				serverIPAddr2_tbx.ReadOnly = true;
				serverIPAddr3_tbx.ReadOnly = true;
				serverIPAddr4_tbx.ReadOnly = true;
			}
		}
		/// <summary>
		/// Accepts IP address in the standard 4 byte IP format.
		/// Splits ipAddress and stores each byte in the proper
		/// CustomTextBox.
		/// </summary>
		/// <param name="ipAddress">
		/// </param>
		private void setIPAddress(string ipAddress)
		{
			string[] parts = ipAddress.Split('.');
			if (parts.Length == 4)
			{
				serverIPAddr1_tbx.Text = parts[0];
				serverIPAddr2_tbx.Text = parts[1];
				serverIPAddr3_tbx.Text = parts[2];
				serverIPAddr4_tbx.Text = parts[3];
			}
		}
		/// <summary>
		/// This method is responsible for returning the 4 byte IP address
		/// </summary>
		/// <returns></returns>
		private string getIPAddress()
		{
			// Empty boxes stay as empty parts, so all-empty boxes give "..." and a partial entry
			// gives "1..3.".
			return (serverIPAddr1_tbx.Text.Trim() + '.' +
				serverIPAddr2_tbx.Text.Trim() + '.' +
				serverIPAddr3_tbx.Text.Trim() + '.' +
				serverIPAddr4_tbx.Text.Trim()); 
		}
		#endregion

		#region Clipboard Handlers

		/// <summary>
		/// Both the box events and the Ctrl+V key path call this; a valid address fills all four
		/// boxes, whichever box has focus, unless setModifiable made them read-only.
		/// </summary>
		private void serverIPAddr_tbx_PasteEventHandler(object sender, System.EventArgs e)
		{
			if (!serverIPAddr1_tbx.ReadOnly && System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent(System.Windows.Forms.DataFormats.Text))
			{
				string s = System.Windows.Forms.Clipboard.GetDataObject().GetData(System.Windows.Forms.DataFormats.Text).ToString().Trim();

				if(ValidationHelper.IsIpAddress(s, allowZeros))
				{
					// Clipboard access and setting box text must happen on the UI thread.
					System.Diagnostics.Debug.Assert(!InvokeRequired, "Programming error:  Invoke is required");
					setIPAddress(s);
				}
				else
				{
					if (s.Length > 15)
					{
						s = s.Substring(0, 15) + "...";
					}
					string msg = BAD_PASTE + "  You pasted \"" + s + "\".";
					Help.ShowPopup(this, msg, PointToScreen(
						parmValue_pnl.Location +
						new Size(0,15)));
				}
			}
		}

		private void serverIPAddr_tbx_CopyEventHandler(object sender, System.EventArgs e)
		{
			// Copies the joined address even when parts are empty; true keeps the data on the
			// clipboard after the application exits.
			System.Windows.Forms.Clipboard.SetDataObject(getIPAddress(), true);
		}
		#endregion
	}
}
