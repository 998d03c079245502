/*
 * Declares the delegate signature for view-mode change events, carrying a
 * LVInteractiveDisplayPanel.MouseMode value.
 */
using System.Windows.Forms;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Windows.GuiComponents
{
    public delegate void ViewModeChangedEventHandler(object sender, LVInteractiveDisplayPanel.MouseMode mM);
}
