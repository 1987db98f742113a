/*
 * Base user control for wizard pages hosted in a WizardSheet form. Derived pages subscribe to the
 * five events, which are raised through the public On* methods, and use the protected helpers to
 * drive the sheet's buttons. Handlers receive cancel arguments so they can veto a step. The close
 * flag lets a page tell the host whether closing is allowed.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CallaTor.SoftPhone.GUI.ConfigurationWizard
{
	/// <summary>
	/// Summary description for WizardBasePage.
	/// </summary>
	[System.ComponentModel.DefaultEvent("SetActive")]
	public class WizardBasePage : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;

		// we need to know whether it is ok to close the wizard form or not.
		// in general it is ok to close, but when we need to get info from 
		// media driver, we need to prevent the wizard from closing. we set it
		// of conversation in QueryCancel event.
		private bool isOK2Close = true;

		public WizardBasePage()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Sets the flag that GetCloseFlag returns; it starts as true.
		/// </summary>
		public void 	SetCloseFlag(bool val)
		{
			isOK2Close = val;
		}

		public bool		GetCloseFlag()
		{
			return isOK2Close;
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
			// 
			// WizardBasePage
			// 
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Casts the parent form. It throws InvalidCastException if the page sits on another form
		/// type, and it returns null before the page is on a form, so the helpers below then throw.
		/// </summary>
		protected WizardSheet GetWizard()
		{
			return (WizardSheet)this.ParentForm;
		}

		protected void WizardNextButtonEnabled(bool enabled)
		{
			GetWizard().WizardNextButtonEnabled(enabled);
		}

		protected void SetWizardButtons(WizardButtons buttons)
		{
			GetWizard().SetWizardButtons(buttons);
		}

		[Category("Wizard")]
		public event CancelEventHandler SetActive;
		/// <summary>
		/// Raises SetActive only when a handler is attached; the caller reads e.Cancel afterwards
		/// to see any veto.
		/// </summary>
		public virtual void OnSetActive(CancelEventArgs e)
		{
			if (SetActive != null)
				SetActive(this, e);
		}

		[Category("Wizard")]
		public event WizardPageEventHandler WizardNext;
		public virtual void OnWizardNext(WizardPageEventArgs e)
		{
			if (WizardNext != null) 
			{
				WizardNext(this, e);
			}
		}

		[Category("Wizard")]
		public event WizardPageEventHandler WizardBack;
		public virtual void OnWizardBack(WizardPageEventArgs e)
		{
			if (WizardBack != null)
				WizardBack(this, e);
		}
	
		[Category("Wizard")]
		public event CancelEventHandler WizardFinish;
		public virtual void OnWizardFinish(CancelEventArgs e)
		{
			if (WizardFinish != null)
				WizardFinish(this, e);
		}

		[Category("Wizard")]
		public event CancelEventHandler QueryCancel;
		public virtual void OnQueryCancel(CancelEventArgs e)
		{
			if (QueryCancel != null)
				QueryCancel(this, e);
		}
	}
}
