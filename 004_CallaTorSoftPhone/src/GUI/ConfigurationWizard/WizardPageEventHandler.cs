/*
 * Handles a page's WizardNext or WizardBack; setting e.Cancel keeps the sheet on the page.
 */
namespace CallaTor.SoftPhone.GUI.ConfigurationWizard
{
	public delegate void WizardPageEventHandler(object sender, WizardPageEventArgs e);
}
