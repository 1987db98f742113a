/*
 * Wizard page layout with a WizardBanner across its top, which carries the page's title and
 * subtitle; derived pages set the banner's text and place their content below it, from about
 * y = 80.
 */
using System.Windows.Forms;

namespace CallaTor.SoftPhone.GUI.ConfigurationWizard
{
	public class InternalWizardPage : WizardBasePage
	{
		protected WizardBanner bannerUC;

		public InternalWizardPage()
		{
			bannerUC = new WizardBanner();
			bannerUC.Dock = DockStyle.Top;
			bannerUC.Height = 72;
			bannerUC.TabStop = false;
			Controls.Add(bannerUC);
		}
	}
}
