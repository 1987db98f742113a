/*
 * The buttons of the wizard sheet that a page enables when it is shown, combined with |.
 */
namespace CallaTor.SoftPhone.GUI.ConfigurationWizard
{
	[System.Flags]
	public enum WizardButtons
	{
		Back = 1,
		Next = 2,
		Finish = 4
	}
}
