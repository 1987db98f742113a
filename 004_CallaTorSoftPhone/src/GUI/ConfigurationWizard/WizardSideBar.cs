/*
 * Defines an empty user control, 160 by 248 pixels in the system control colour, with no children
 * or behaviour beyond designer setup and disposal.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CallaTor.SoftPhone.GUI.ConfigurationWizard
{
    public class WizardSideBar : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// All appearance comes from InitializeComponent, so the control is ready as soon as it is
        /// constructed.
        /// </summary>
        public WizardSideBar()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer, and only if one exists; base disposal always follows.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        { this.BackColor = System.Drawing.SystemColors.Control; this.Name = "WizardSideBar"; this.Size = new System.Drawing.Size(160, 248); }
        #endregion

    }
}
