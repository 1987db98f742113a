/*
 * Cancellable event data for wizard page changes that also carries a settable NewPage string,
 * which stays null until set.
 */
namespace CallaTor.SoftPhone.GUI.ConfigurationWizard
{
    /// <summary>
    /// Summary description for WizardPageEventArgs.
    /// </summary>
    public class WizardPageEventArgs : System.ComponentModel.CancelEventArgs
    {
        private string _newPage = null;

        public string NewPage
        {
            get
            {
                return _newPage;
            }
            set
            {
                _newPage = value;
            }
        }
    }
}
