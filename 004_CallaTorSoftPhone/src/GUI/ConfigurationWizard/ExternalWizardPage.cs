/*
 * Wizard page layout with a WizardSideBar docked to the left edge, 150 pixels wide, on a white
 * window background; derived pages place their content in the remaining area.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CallaTor.SoftPhone.GUI.ConfigurationWizard
{
	/// <summary>
	/// Summary description for ExternalWizardPage.
	/// </summary>
	public class ExternalWizardPage : WizardBasePage
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Public, so code outside the class can reach the sidebar.
		/// </summary>
		public WizardSideBar sideBarUC;

		public ExternalWizardPage()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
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
			this.sideBarUC = new WizardSideBar();
			this.SuspendLayout();
			// 
			// sideBarUC
			// 
			this.sideBarUC.BackColor = System.Drawing.SystemColors.Control;
			this.sideBarUC.Dock = System.Windows.Forms.DockStyle.Left;
			this.sideBarUC.Location = new System.Drawing.Point(0, 0);
			this.sideBarUC.Name = "sideBarUC";
			this.sideBarUC.Size = new System.Drawing.Size(150, 240);
			this.sideBarUC.TabIndex = 0;
			this.sideBarUC.TabStop = false;
			// 
			// ExternalWizardPage
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.sideBarUC);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ExternalWizardPage";
			this.Size = new System.Drawing.Size(288, 240);
			this.ResumeLayout(false);

		}
	}
}
