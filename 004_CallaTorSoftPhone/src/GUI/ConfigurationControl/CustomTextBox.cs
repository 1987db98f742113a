/*
 * Extends the text box to raise PasteEventHandler and CopyEventHandler whenever the control gets a
 * paste or copy message, whether from a key, the context menu or code, and then lets the default
 * handling run. The events are exposed through explicit accessors over private delegate fields.
 */
using System.Windows.Forms;
using System;

namespace CallaTor.SoftPhone.GUI.ConfigurationControl
{
    public class CustomTextBox : System.Windows.Forms.TextBox
    {
        const int WM_COPY = 0x0301;  //Intercept Message to copy string to Clipboard
        const int WM_PASTE = 0x0302; //Intercept Message to paste on TextBox
        const int WM_CUT = 0x0300;   //Intercept Message to cut to Clipboard

        private EventHandler pasteEventHandler;
        private EventHandler copyEventHandler;

        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_COPY:
                    if (this.copyEventHandler != null)
                        this.copyEventHandler(this, EventArgs.Empty);
                    break;
                case WM_PASTE:
                    if (this.pasteEventHandler != null)
                        this.pasteEventHandler(this, EventArgs.Empty);
                    break;
                default:
                    break;
            }
            // Handlers run before the base call, so during a paste the box still holds its old
            // text and selection; the message always proceeds.
            base.DefWndProc(ref m);
        }

        public event EventHandler PasteEventHandler
        {
            add
            {
                this.pasteEventHandler += value;
            }
            remove
            {
                this.pasteEventHandler -= value;
            }
        }

        public event EventHandler CopyEventHandler
        {
            add
            {
                this.copyEventHandler += value;
            }
            remove
            {
                this.copyEventHandler -= value;
            }
        }
    }
}
