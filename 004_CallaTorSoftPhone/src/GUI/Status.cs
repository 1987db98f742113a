/*
 * Asks the phone for its status over a SocketECPComm link and lists the reply as one group box per
 * section in a scrolling panel. The reply arrives either as StatusEvent carrying ConfigElement
 * items, each placed by setStatusControl as a GenericText row, or as BadGetStatusEvent, which only
 * shows a notice label. Status_Load must run before the first reply because it fixes the widths
 * every row uses. Refresh clears the boxes before asking again, and OnClosing detaches the
 * handlers. Rows with a help context id open that topic in the help file beside the executable.
 */
namespace CallaTor.SoftPhone.GUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using CallaTor.Win32;
	using CallaTor.SoftPhone.Communication;
	using CallaTor.SoftPhone.GUI.ConfigurationControl;

	public class Status : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel dynamicControls_pnl;
		private System.Windows.Forms.Button refresh_btn;
		private System.Windows.Forms.Label bad_status_lbl;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.Button close_btn;
		private SocketECPComm ecpLink;

		private const char ENTER = '\r';
		private const int CC_HEIGHT = 32;
		private const int XPOS = 30;
		private const int SPACE_BETWEEN_GBX = 30;
		private const int SPACE_BETWEEN_CC = 15;
		private const int TOP_MARGIN = 18;

		private int			xsize;
		private int			nameWidth;
		private int			valueWidth;
		private int			valueOffset;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Vertical position of the next row inside the current group box. It is reset to
		/// TOP_MARGIN at each new section and grows by CC_HEIGHT per row.
		/// </summary>
		private int ypos = 10;
		/// <summary>
		/// Keeps rising across refreshes, so rows from later replies get higher tab indexes.
		/// </summary>
		private int tabIndex = 0;

		public Status(SocketECPComm _ecpLink)
		{
			InitializeComponent();

			string helpFile = string.Empty;
			helpFile = Application.ExecutablePath;
			// Takes the folder of the running executable and adds the help file name to it.
			helpFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(helpFile), "CallaTor_Model_8602_Softphone.chm");

			helpProvider.HelpNamespace = helpFile;

			ecpLink = _ecpLink;
			ecpLink.StatusEvent += new StatusEventHandler(ecpLink_StatusEvent);
			ecpLink.BadGetStatusEvent += new BadGetStatusEventHandler(ecpLink_BadGetStatusEvent);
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

		private void InitializeComponent()
		{
			this.Icon = new Icon(typeof(MainForm), "Icons.App.ico");
			this.dynamicControls_pnl = new System.Windows.Forms.Panel();
			this.bad_status_lbl = new System.Windows.Forms.Label();
			this.refresh_btn = new System.Windows.Forms.Button();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.close_btn = new System.Windows.Forms.Button();
			this.dynamicControls_pnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// dynamicControls_pnl
			// 
			this.dynamicControls_pnl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.dynamicControls_pnl.AutoScroll = true;
			this.dynamicControls_pnl.BackColor = System.Drawing.SystemColors.Window;
			this.dynamicControls_pnl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dynamicControls_pnl.Controls.Add(this.bad_status_lbl);
			this.helpProvider.SetHelpNavigator(this.dynamicControls_pnl, System.Windows.Forms.HelpNavigator.TableOfContents);
			this.dynamicControls_pnl.Location = new System.Drawing.Point(11, 24);
			this.dynamicControls_pnl.Name = "dynamicControls_pnl";
			this.helpProvider.SetShowHelp(this.dynamicControls_pnl, false);
			this.dynamicControls_pnl.Size = new System.Drawing.Size(575, 384);
			this.dynamicControls_pnl.TabIndex = 0;
			// 
			// bad_status_lbl
			// 
			this.bad_status_lbl.BackColor = System.Drawing.Color.Transparent;
			this.bad_status_lbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.bad_status_lbl.Location = new System.Drawing.Point(144, 32);
			this.bad_status_lbl.Name = "bad_status_lbl";
			this.bad_status_lbl.Size = new System.Drawing.Size(282, 24);
			this.bad_status_lbl.TabIndex = 0;
			this.bad_status_lbl.Text = "Status Information is currently unavailable.";
			this.bad_status_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bad_status_lbl.Visible = false;
			// 
			// refresh_btn
			// 
			this.refresh_btn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.refresh_btn.Location = new System.Drawing.Point(497, 417);
			this.refresh_btn.Name = "refresh_btn";
			this.refresh_btn.TabIndex = 0;
			this.refresh_btn.Text = "Refresh";
			this.refresh_btn.Click += new System.EventHandler(this.refresh_btn_Click);
			// 
			// close_btn
			// 
			this.close_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.close_btn.Location = new System.Drawing.Point(0, 0);
			this.close_btn.Name = "close_btn";
			this.close_btn.Size = new System.Drawing.Size(0, 0);
			this.close_btn.TabIndex = 0;
			this.close_btn.TabStop = false;
			this.close_btn.Text = "Close (Invisible)";
			this.close_btn.Click += new System.EventHandler(this.close_btn_Click);
			// 
			// Status
			// 
			this.AcceptButton = this.refresh_btn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.CancelButton = this.close_btn;
			this.ClientSize = new System.Drawing.Size(592, 446);
			this.Controls.Add(this.close_btn);
			this.Controls.Add(this.dynamicControls_pnl);
			this.Controls.Add(this.refresh_btn);
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Status";
			this.helpProvider.SetShowHelp(this, false);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CallaTor 8602 Status";
			this.Load += new System.EventHandler(this.Status_Load);
			this.Activated += new System.EventHandler(this.Status_Activated);
			this.dynamicControls_pnl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Removing new delegate instances works because delegates with the same target and
			// method compare equal; without this step the link would keep calling handlers on the
			// closed form.
			ecpLink.StatusEvent -= new StatusEventHandler(ecpLink_StatusEvent);
			ecpLink.BadGetStatusEvent -= new BadGetStatusEventHandler(ecpLink_BadGetStatusEvent);

			base.OnClosing (e);
		}

		#region ecpLink event handling

		// If the 8602 sends back a BadGetStatusEvent, the dialog will display a message
		// indicating that it is not available.
		private void ecpLink_BadGetStatusEvent(object sender, BadGetStatusEventArgs e)
		{
			
			// Note: Do NOT create and return a message box to the user. Just alert the user through the dialog
			// that the status information could not be obtained from the 8602.
			//
			// Every possibility in which a BadGetStatusEvent can be recieved has been accounted for. 
			// Therefore, a message box only serves to annoy the user.
			bad_status_lbl.Visible = true;
		}

		private void ecpLink_StatusEvent(object sender, ConfigEventArgs e)
		{
			bad_status_lbl.Visible = false;

			this.SuspendLayout();

			ConfigElement[] _currentStatusElements = e.ConfigElements;
			GroupBox gbxSectionProperties = new GroupBox();
			string prevsection = String.Empty;
			bool firstSection = true;
			int ypos_gbox = 0;

			foreach(ConfigElement element in _currentStatusElements)
			{
				// Only consecutive elements are grouped, so a section name that comes back after
				// another section gets a second box with the same title.
				if(element.section != prevsection)
				{
					prevsection = element.section;

					// Worked layout: the first box sits at y 15 and its rows start at 18, so three
					// rows move ypos to 114 and set the box height to 129. The next box then sits
					// at 15 + 114 + 30 = 159, which leaves 15 pixels below the first box.
					if(firstSection)
					{
						firstSection = false;
						ypos_gbox = SPACE_BETWEEN_CC;
					}
					else
						ypos_gbox += ypos + SPACE_BETWEEN_GBX;

					ypos = TOP_MARGIN;
					gbxSectionProperties = new GroupBox();
					gbxSectionProperties.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
					dynamicControls_pnl.Controls.Add(gbxSectionProperties);
					gbxSectionProperties.Location = new System.Drawing.Point(XPOS, ypos_gbox);
					gbxSectionProperties.Name = "gb_" + prevsection;
					gbxSectionProperties.TabIndex = 0;
					gbxSectionProperties.TabStop = false;
					gbxSectionProperties.Text = prevsection;
				}
				setStatusControl(gbxSectionProperties, element);
				
				// The box is resized after every row so that it always ends SPACE_BETWEEN_CC below
				// its last row; its width is the xsize set in Status_Load.
				gbxSectionProperties.Size = new System.Drawing.Size(xsize, ypos + SPACE_BETWEEN_CC);
			}
			this.ResumeLayout();
		}

		private void setStatusControl(GroupBox groupBox, ConfigElement statusElement)
		{
			GenericText cc = new GenericText();
	
			groupBox.Controls.Add(cc);
			cc.ParmID = statusElement.parm_id;
			cc.ParmName = statusElement.parm_name;
			cc.ParmValue = statusElement.parm_value;
			cc.ParmModifiable = statusElement.modifiable;
			cc.ParmContextID = statusElement.context_id;
			cc.Location = new System.Drawing.Point(XPOS, ypos);
			cc.TabIndex = tabIndex++;
			cc.TabStop = true;
			cc.NameWidth = nameWidth;
			cc.ValueWidth = valueWidth;
			cc.ValueRelativeOffset = valueOffset;

			// Set help context id's for controls
			if ((cc.ParmContextID != String.Empty) && (cc.ParmContextID != "0")) 
			{
				cc.HelpRequested += new HelpEventHandler(this.control_HelpRequested);
				this.helpProvider.SetHelpKeyword(cc, cc.ParmContextID);
				this.helpProvider.SetHelpNavigator(cc, System.Windows.Forms.HelpNavigator.Topic);
			}
			// ShowHelp is off so the HelpProvider does not show help by itself;
			// control_HelpRequested does that instead.
			this.helpProvider.SetShowHelp(cc, false);

			ypos += CC_HEIGHT;
		}

		private void request_FullStatusInfo()
		{
			// Nothing is sent when the link has no Command delegate or is not connected, and no
			// notice is shown in that case.
			if (ecpLink != null)
				if (ecpLink.Command != null && ecpLink.IsConnected)
					ecpLink.Command("<get_status_info/>");
		}

		#endregion

		public void getStatusInfo()
		{
			request_FullStatusInfo();
		}

		private void remove_FullStatusInfo()
		{
			// Walks backward so that RemoveAt does not shift controls not yet visited; the exact
			// type test keeps bad_status_lbl in the panel.
			for ( int i = dynamicControls_pnl.Controls.Count-1; i >=0 ; i-- )
			{
				Control ctl = dynamicControls_pnl.Controls[i];

				if(ctl != null && ctl.GetType() == typeof(GroupBox))
				{
					dynamicControls_pnl.Controls.RemoveAt(i);
					ctl.Dispose();
				}
			}
		}

		#region UI Related Event Handlers
		private void refresh_btn_Click(object sender, System.EventArgs e)
		{			
			// Clearing first stops the old boxes from overlapping the new reply, which is laid out
			// from the top again.
			remove_FullStatusInfo();
			request_FullStatusInfo();
			dynamicControls_pnl.Focus();
		}

		private void Status_Activated(object sender, EventArgs e)
		{
			dynamicControls_pnl.Focus();
		}

		private void Status_Load(object sender, System.EventArgs e)
		{
			// MinimumSize is set to the starting size, so the window can grow but cannot shrink
			// below its first layout.
			this.MaximumSize = new System.Drawing.Size(int.MaxValue, int.MaxValue); 
			this.MinimumSize = new System.Drawing.Size(this.Width, this.Height); 

			// ------ Dynamic configuration control properties -------
			// ++Control parameters
			xsize = dynamicControls_pnl.Width - XPOS*2 - SystemInformation.VerticalScrollBarWidth;

			// Example: with a panel width of 575 and a scroll bar width of 17, xsize is 575 - 60 -
			// 17 = 498, which gives names 249 pixels and values 166 pixels.
			nameWidth = xsize/2;
			valueWidth = xsize/3;
			valueOffset = 0;
			// ----------------------------------------------------
		}

		/// <summary>
		/// close_btn has zero size and no tab stop; as CancelButton it lets Esc close the form.
		/// </summary>
		private void close_btn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void control_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			Control ctrl = (Control)sender;
			string helpKeyword = this.helpProvider.GetHelpKeyword(ctrl);
			// When there is no keyword, help falls back to the help file's table of contents.
			if ((helpKeyword == null) || (helpKeyword == "")) 
			{
				Help.ShowHelp(this, this.helpProvider.HelpNamespace, System.Windows.Forms.HelpNavigator.TableOfContents);
			}
			else 
			{
				try
				{
					// The keyword must parse as an unsigned integer; a failure in the parse or the
					// help call is caught, and no help is shown.
					uint helpContextID = uint.Parse(helpKeyword);
					HH1Interop.HtmlHelp_HelpContext(0, this.helpProvider.HelpNamespace, helpContextID);
				}
				catch (Exception){}
			}
			// Marking the event handled stops it from passing on to the parent form.
			hlpevent.Handled = true;
		}
		#endregion
	}
}
