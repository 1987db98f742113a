using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace CallaTor.SoftPhone.GUI
{
	/// <summary>
	/// The About dialog displays the product/version numbers, a logo, and copyright information.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		#region Copyright Text - No need to translate
		string copyrightStringINTL = "This computer program is protected by copyright law and international treaties.  Unauthorized "+ 
			"reproduction or distribution of this program, or any portion of it, may result in severe civil and criminal penalties, "+ 
			"and will be prosecuted to the maximum extent possible under the law.";
		string copyrightStringGIPS = "Portions Copyright © 2002-2007 Global IP Solutions, Inc. " +
			"All rights reserved.\r\n\r\n" +
			"Global IP Solutions, GIPS, MediaWare, GIPS VoiceEngine, NetEQ, iLBC, iSAC, iPCM-wb, GIPS Enhanced G.711, " +
			"Remote Extension, Click-To-Talk and associated design marks and logos are trademarks of Global IP Solutions, and may be registered in " +
			"certain jurisdictions.\r\n\r\nPatents and Patents Pending, Global IP Solutions, Inc.\r\n\r\nwww.gipscorp.com";
		#endregion

		// private variables
		private string m_guiVersion;
		/// <summary>
		/// Holds the text shown in labelVersionCore once the form loads.
		/// </summary>
		private string m_coreVersion;
		/// <summary>
		/// Holds the text shown in the label that is captioned "GIPS Version:".
		/// </summary>
		private string m_dspVersion;

		// form variables
		private System.Windows.Forms.Label					labelVersionGUI;
		private System.Windows.Forms.Label					labelVersionCore;
		private System.Windows.Forms.Label					labelVersionDSP;
		private System.Windows.Forms.TextBox				copyrightINTL;
		private System.Windows.Forms.TextBox				copyrightGIPS;
		private System.Windows.Forms.LinkLabel				copyrightLink;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.PictureBox pbLogo;

		private System.ComponentModel.Container components = null;
		public About()
		{
			InitializeComponent();

			// If no setter is called, the labels end up empty, not with the designer's "Unknown"
			// text, because About_Load always overwrites them.
			m_guiVersion = "";
			m_coreVersion = "";
			m_dspVersion = "";
		}

		#region Dispose - standard .NET code

		/// <summary>
		///     Clean up any resources being used
		/// </summary>
		/// <param name="disposing">Set to true if the resources need to be disposed.</param>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases the designer components; a finalizer call
			// passes false and skips them.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

        #region Windows Form Designer generated code

		#region InitializeComponent
		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(About));
			this.pbLogo = new System.Windows.Forms.PictureBox();
			this.labelVersionGUI = new System.Windows.Forms.Label();
			this.labelVersionCore = new System.Windows.Forms.Label();
			this.labelVersionDSP = new System.Windows.Forms.Label();
			this.copyrightINTL = new System.Windows.Forms.TextBox();
			this.copyrightGIPS = new System.Windows.Forms.TextBox();
			this.copyrightLink = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbLogo
            // 
            this.pbLogo.Image = ((System.Drawing.Image)(resources.GetObject("pbLogo.Image")));
            this.pbLogo.Location = new System.Drawing.Point(19, 9);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(261, 39);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLogo.TabIndex = 1;
            this.pbLogo.TabStop = false;
            // 
            // labelVersionGUI
            // 
            this.labelVersionGUI.AutoSize = true;
            this.labelVersionGUI.Location = new System.Drawing.Point(432, 16);
            this.labelVersionGUI.Name = "labelVersionGUI";
            this.labelVersionGUI.Size = new System.Drawing.Size(61, 18);
            this.labelVersionGUI.TabIndex = 2;
            this.labelVersionGUI.Text = "Unknown";
            // 
            // labelVersionCore
            // 
            this.labelVersionCore.AutoSize = true;
            this.labelVersionCore.Location = new System.Drawing.Point(432, 40);
            this.labelVersionCore.Name = "labelVersionCore";
            this.labelVersionCore.Size = new System.Drawing.Size(61, 18);
            this.labelVersionCore.TabIndex = 3;
            this.labelVersionCore.Text = "Unknown";
            // 
            // labelVersionDSP
            // 
            this.labelVersionDSP.AutoSize = true;
            this.labelVersionDSP.Location = new System.Drawing.Point(432, 63);
            this.labelVersionDSP.Name = "labelVersionDSP";
            this.labelVersionDSP.Size = new System.Drawing.Size(61, 18);
            this.labelVersionDSP.TabIndex = 4;
            this.labelVersionDSP.Text = "Unknown";
            // 
            // copyrightINTL
            // 
            this.copyrightINTL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.copyrightINTL.Location = new System.Drawing.Point(19, 102);
            this.copyrightINTL.Multiline = true;
            this.copyrightINTL.Name = "copyrightINTL";
            this.copyrightINTL.ReadOnly = true;
            this.copyrightINTL.Size = new System.Drawing.Size(513, 99);
            this.copyrightINTL.TabIndex = 5;
            this.copyrightINTL.TabStop = false;
            this.copyrightINTL.Text = "CallaTor Copyright Information";
            // 
            // copyrightGIPS
            // 
            this.copyrightGIPS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.copyrightGIPS.Location = new System.Drawing.Point(19, 203);
            this.copyrightGIPS.Multiline = true;
            this.copyrightGIPS.Name = "copyrightGIPS";
            this.copyrightGIPS.ReadOnly = true;
            this.copyrightGIPS.Size = new System.Drawing.Size(513, 175);
            this.copyrightGIPS.TabIndex = 6;
            this.copyrightGIPS.TabStop = false;
            this.copyrightGIPS.Text = "GIPS Copyright Information";
            // 
            // copyrightLink
            // 
            this.copyrightLink.Location = new System.Drawing.Point(16, 408);
            this.copyrightLink.Name = "copyrightLink";
            this.copyrightLink.Size = new System.Drawing.Size(280, 24);
            this.copyrightLink.TabIndex = 0;
            this.copyrightLink.TabStop = true;
            this.copyrightLink.Text = "Copyright © 2007 CallaTor Delaware Incorporated";
            this.copyrightLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.copyrightLink_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(328, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 18);
            this.label1.TabIndex = 9;
            this.label1.Text = "GUI Version:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(328, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 18);
            this.label2.TabIndex = 1;
            this.label2.Text = "GIPS Version:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(328, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 18);
            this.label3.TabIndex = 0;
            this.label3.Text = "Core Version:";
            // 
            // About
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(546, 439);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.copyrightGIPS);
            this.Controls.Add(this.copyrightINTL);
            this.Controls.Add(this.labelVersionDSP);
            this.Controls.Add(this.labelVersionCore);
            this.Controls.Add(this.labelVersionGUI);
            this.Controls.Add(this.copyrightLink);
            this.Controls.Add(this.pbLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About CallaTor 8602";
            this.Load += new System.EventHandler(this.About_Load);
            this.ResumeLayout(false);

		}

		#endregion Designer Generated Code
		#endregion Windows Form Designer Generated Code

        #region Public Methods
        /// <summary>
		/// SetGUIVersion sets the private variable m_guiVersion
		/// </summary>
		/// <param name="version">GUI version</param>
		public void SetGUIVersion(string version)
		{
			// Stored only. The label changes on the next Load, so this must be called before the
			// form is shown.
			m_guiVersion = version;
		}

		/// <summary>
		/// SetCoreVersion sets the private string m_coreVersion
		/// </summary>
		/// <param name="version">Core version</param>
		public void SetCoreVersion(string version)
		{
			// Must be called before the form is shown, or it has no visible effect.
			m_coreVersion = version;
		}

		/// <summary>
		/// SetDSPVersion sets the private string m_dspVersion
		/// </summary>
		/// <param name="version">DSP version</param>
		public void SetDSPVersion(string version)
		{
			// Shown in the label captioned "GIPS Version:"; must be called before the form is
			// shown.
			m_dspVersion = version;
		}
		#endregion

        #region Forms functions
        /// <summary>
		/// About_Load fills in the version labels, copyright texts and the copyright link.
		/// </summary>
		/// <param name="sender">Object which called this function</param>
		/// <param name="e">Event args</param>
		private void About_Load(object sender, System.EventArgs e)
		{
			//Initialize dialog
			labelVersionGUI.Text = m_guiVersion;
			// Shown as given, so an empty or null value leaves the label blank.
			labelVersionCore.Text = m_coreVersion;
			labelVersionDSP.Text = m_dspVersion;
			copyrightINTL.Text = copyrightStringINTL;
			copyrightGIPS.Text = copyrightStringGIPS;
			// This data does not begin with "www", so the click handler ignores the first link.
			copyrightLink.Links[0].LinkData = "CallaTor.example";
			// Adds a link over the whole caption whose data begins with "www", the only form the
			// click handler will open.
			copyrightLink.Links.Add(0, copyrightLink.Text.Length,"www.callator.example");
			// Puts focus on the link, the one control that takes a tab stop.
			copyrightLink.Focus();
		}

		/// <summary>
		/// copyrightLink_LinkClicked links the copyright label to the website.
		/// </summary>
		/// <param name="sender">Object which called this function</param>
		/// <param name="e">Event args</param>
		private void copyrightLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Looks up the clicked link in the collection and marks it visited, so it repaints in
			// the visited colour.
			this.copyrightLink.Links[ this.copyrightLink.Links.IndexOf(e.Link) ].Visited = true;
			string target = e.Link.LinkData as string;
			// Data that is null, not a string, or not starting with "www" is ignored, so nothing
			// is launched.
			if ((target != null) && target.StartsWith("www"))
			{
				// Hands the string to the shell, which opens it with the default handler for that
				// address.
				System.Diagnostics.Process.Start(target);
			}		
		}
		#endregion
    }
}
