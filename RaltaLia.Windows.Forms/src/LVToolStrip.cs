/*
 * Makes a tool strip take keyboard focus when a mouse click activates it, then lets the base class
 * handle the message as usual.
 */
using System.Windows.Forms;
using System.Resources;


namespace RaltaLia.Windows.Forms
{
    public class LVToolStrip : System.Windows.Forms.ToolStrip
    {

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Windows sends this message when a mouse button is pressed over an inactive window.
            const int WM_MOUSEACTIVATE = 0x21;
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                if (this.CanFocus && !this.Focused)
                {
                    this.Focus();
                }
            }

            // Pass the message to the base class for standard handling.
            base.WndProc(ref m);
        }
    }


}
