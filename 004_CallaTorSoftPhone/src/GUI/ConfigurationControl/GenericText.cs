/*
 * A Windows Forms control that pairs a read-only caption box with an editable value box for one
 * configuration parameter. The host supplies the parameter's ID, type, allowed ranges and
 * editability through the properties. Setting ParmType or ParmModifiable reconfigures the value
 * box at once. When the value box is validated, the trimmed text is checked according to the type.
 * A valid value is written into the shared save table under ParmID; an invalid one goes into the
 * shared error table and is shown through the ErrorProvider. For NUMBER fields, ParmValues must be
 * set before validation runs.
 */
namespace CallaTor.SoftPhone.GUI.ConfigurationControl
{
	using CallaTor.SoftPhone;
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using System.Collections;
	#region Summary
	/// <summary>
	/// Summary description for GenericText.
	/// </summary>
	#endregion
	public class GenericText : System.Windows.Forms.UserControl, IConfigControl
	{
		/// <summary>
		/// Messages shown through the ErrorProvider and stored in the error table when a value
		/// fails its check.
		/// </summary>
		private const String EMPTY = "This field cannot be empty!";
		private const String PORT = "Invalid range: 0-65535";
		private const String HEX = "Please input a hexadecimal number up to 32 bytes!";
		private const String NUMBERS_ONLY = "Please use numbers only!";
		private const String VALIDATION = "Internal Problem with validation range, could not save!";
		#region Member Controls
		private System.Windows.Forms.TextBox parmName;
		private System.Windows.Forms.TextBox parmValue;
		private ErrorProvider errorProvider;
		/// <summary>
		/// Shared with the host when the three-argument constructor is used: maps ParmID to the
		/// last valid text.
		/// </summary>
		private Hashtable saveHash = new Hashtable();
		/// <summary>
		/// Shared with the host: maps the value TextBox to a DictionaryEntry whose key is the error
		/// message, one entry per box.
		/// </summary>
		private Hashtable errorHash = new Hashtable();
		private string parmID;
		/// <summary>
		/// Allowed NUMBER values: each entry is either a single number such as "20" or an inclusive
		/// range such as "1-10".
		/// </summary>
		private string[] parmValues;
		private string parmContextID ;
		private bool parmModifiable = false;
		private string parmType;
		private string parmSection;
		private string toolTipText;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors
		/// <summary>
		/// Keeps references to the caller's error provider and tables rather than copies, so
		/// results of validation are visible to the host.
		/// </summary>
		public GenericText(ErrorProvider ep, Hashtable sh, Hashtable eh)
		{
			InitializeComponent();
			this.errorProvider = ep;
			this.saveHash = sh;
			this.errorHash = eh;
		}

		public GenericText()
		{
			InitializeComponent();
		}
		#endregion

		#region IConfigControl Methods
		/// <summary>
		/// "Dispose of current controls and allocated memories."
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region VS Generated Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.parmName = new System.Windows.Forms.TextBox();
			this.parmValue = new System.Windows.Forms.TextBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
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
			// parmValue
			// 
			this.parmValue.BackColor = System.Drawing.SystemColors.Window;
			this.parmValue.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.parmValue.Location = new System.Drawing.Point(272, 6);
			this.parmValue.MaxLength = 255;
			this.parmValue.Name = "parmValue";
			this.parmValue.Size = new System.Drawing.Size(200, 23);
			this.parmValue.TabIndex = 1;
			this.parmValue.Text = "";
			this.parmValue.Enter += new EventHandler(this.OnEnter);
			this.parmValue.KeyPress += new KeyPressEventHandler(this.OnKeyPress);
			this.parmValue.Validating += new CancelEventHandler(this.OnValidating);
			this.parmValue.TextChanged += new EventHandler(parmValue_TextChanged);
			// 
			// GenericText
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.parmValue);
			this.Controls.Add(this.parmName);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "GenericText";
			this.Size = new System.Drawing.Size(480, 32);
			this.ResumeLayout(false);

		}
		#endregion

		#region ConfigControl Accessors
		public int ValueWidth
		{
			get
			{
				return parmValue.Width;
			}
			set
			{
				parmValue.Width = value;
			}
		}
		public int NameWidth
		{
			get
			{
				return parmName.Width;
			}
			set
			{
				parmName.Width = value;
			}
		}
		/// <summary>
		/// Places the value box to the right of the caption box with the given gap; for example,
		/// caption X 0, width 264 and offset 8 put the value box at X 272.
		/// </summary>
		public int ValueRelativeOffset
		{
			set
			{
				parmValue.Location = new System.Drawing.Point(parmName.Location.X + parmName.Width + value ,parmValue.Location.Y ); 
			}
		}
		public String ParmID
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
		public String ParmName
		{
			get
			{
				return parmName.Text;
			}
			set
			{
				parmName.Text = value;
			}
		}
		public String ParmValue
		{
			get
			{
				return parmValue.Text;
			}
			set
			{
				// Stored trimmed, matching the trimming done again at validation.
				parmValue.Text = value.Trim();
			}
		}
		public String[] ParmValues
		{
			set
			{
				parmValues = value;
			}
		}
		public String ParmContextID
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
				return parmModifiable;
			}
			set
			{
				parmModifiable = value;
				// Applies border and read-only state immediately, so setting this after layout
				// still takes effect.
				setModifiable();

			}
		}
		public String ParmType
		{
			get
			{
				return parmType;
			}
			set
			{
				parmType = value;
				// Adjusts maximum length and width for the type as soon as it is assigned.
				setType();
			}
		}
		public String ParmSection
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
		public String ToolTipText
		{
			get
			{
				return toolTipText;
			}
			set
			{
				toolTipText = value;
				this.toolTip1.SetToolTip (this.parmValue, this.toolTipText);
			}
		}
		#endregion

		#region Updating and Validating IConfigControl Methods
		/// <summary>
		/// Selects the whole value on entry so typing replaces it.
		/// </summary>
		private void OnEnter(Object sender, EventArgs e)
		{
			((TextBox)sender).SelectAll();
		}

		private void OnKeyPress(Object sender, KeyPressEventArgs e)
		{
			switch(parmType)
			{
				case "PORT":
					// For ports, anything other than a digit or backspace (char 8) is discarded
					// and a hint pops up just below the value box.
					if(!(Char.IsDigit(e.KeyChar)) && e.KeyChar != (char)8)
					{
						e.Handled=true;
						Help.ShowPopup(this, "Port only accepts digits: 0-9", this.PointToScreen( ((TextBox)sender).Location) + ((TextBox)sender).Size + new Size(0,10) );
					}
					break;
				default: 
					break;
			}
		}

		private void parmValue_TextChanged(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// Runs only for editable fields; read-only fields never touch the save or error tables.
		/// </summary>
		private void OnValidating(Object sender, CancelEventArgs e)
		{
			if(parmModifiable)
			{
				String message = null;
				((TextBox)sender).Text = ((TextBox)sender).Text.Trim(); 
				String validationText = ((TextBox)sender).Text;

				// Empty input is rejected before any type-specific check, so the type checks below
				// always see non-empty text.
				if(validationText == String.Empty)
					message = EMPTY;
			
				if(message == null)
				{
					switch(parmType)
					{
						case "PORT":
							bool isValid = false;
							if(message == null)
								isValid =  ValidationHelper.IsPort(ref validationText);
							
							if(!isValid)
								message = PORT;

							((TextBox)sender).Text = validationText;

							break;
						case "NUMBER":
							// Has lowest and highest bounds
							int number = 0;
							try
							{
								// A FormatException from text such as "12a" becomes the
								// numbers-only message, and the range check is skipped.
								number  = int.Parse(validationText);
							}
							catch(FormatException)
							{
								message = NUMBERS_ONLY;
							}
							if(message == null)
							{
								bool outofBounds = true;
								String holder = "Invalid number range: ";

								// Stops at the first entry that matches; meanwhile every entry is
								// added to the message. For example, with entries "1-10" and "20"
								// and input 15, nothing matches and the message becomes "Invalid
								// number range: 1-10,20".
								foreach(String aValue in parmValues)
								{
									holder = holder + aValue + ",";
									String[] bounds = aValue.Split('-');
									if(bounds.Length == 1)
									{
										try
										{
											if(number == Convert.ToInt32(bounds[0]))
											{
												outofBounds = false;
												break;
											}
										}
										catch(FormatException)
										{
											message = VALIDATION;
										}
									}
									else if(bounds.Length == 2)
									{
										try
										{
											if(number >= Convert.ToInt32(bounds[0]) && number <= Convert.ToInt32(bounds[1]))
											{
												outofBounds = false;
												break;
											}
										}
										catch(FormatException)
										{
											message = VALIDATION;
										}
									
									}
								}
								if(outofBounds)
									message = holder.Remove(holder.Length-1, 1);
							}
							break;
						case "HEX":
							// Whitespace-only text is treated as empty.
							if(ValidationHelper.IsWhiteSpace(validationText))
								message = EMPTY;
							else if(!ValidationHelper.IsHex(validationText))
								message = HEX;
							break;
						default: 
							break;
					}					
				}// have a message

				// Any earlier error for this box is cleared first, so the table holds at most the
				// current result.
				if(errorHash.ContainsKey(sender))
					errorHash.Remove(sender);

				if(message != null)
					errorHash.Add( sender, new DictionaryEntry(message, null) );
				else
					saveConfigControl();

				// Rows made with the parameterless constructor (Status) get their provider here.
				if(errorProvider == null)
					errorProvider = new ErrorProvider(this.components);
				// A null message clears the error icon; a non-null one shows it beside the box.
				errorProvider.SetError((Control) sender, message);
			}// if parmModifiable

			
		}
		/// <summary>
		/// Removes any earlier value first, because Hashtable.Add throws on a duplicate key.
		/// </summary>
		private void saveConfigControl()
		{
			if(saveHash.ContainsKey(parmID))
				saveHash.Remove(parmID);
			saveHash.Add(parmID, parmValue.Text );
		}
		
		private void setModifiable()
		{
			// Editable fields get a sunken border; read-only ones look like plain text.
			if(parmModifiable)
			{
				parmValue.BorderStyle = BorderStyle.Fixed3D;
				parmValue.ReadOnly = false;
				
			}
			else
			{
				parmValue.BorderStyle = BorderStyle.None;
				parmValue.ReadOnly = true;
			}

		}
		private void setType()
		{
			switch(parmType)
			{
				#region Port
				case "PORT":
					// Five characters are enough for the largest port, 65535.
					parmValue.MaxLength = 5;
					parmValue.Width = 50;
					break;
				#endregion
				#region Number
				case "NUMBER":
					parmValue.MaxLength = 4;
					parmValue.Width = 45;
					break;
				#endregion
				#region Hex
				case "HEX":
					parmValue.MaxLength = 32;
					// Hex input is forced to upper case as it is typed.
					parmValue.CharacterCasing = CharacterCasing.Upper;
					break;
				#endregion
				default: 
					break;
			}
		}
		#endregion




	}//end class
}//end namespace
