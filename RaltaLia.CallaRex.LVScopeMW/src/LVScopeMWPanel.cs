/*
 * Declares only a parameterless, void-returning delegate type; nothing in this file creates or
 * calls it.
 */
using RaltaLia;
using RaltaLia.CallaRex.LVScopeMW;
using RaltaLia.Acq;
using RaltaLia.Instruments.LVScope;
using RaltaLia.Localization;
using Forms = System.Windows.Forms;
using System.Windows.Forms;

namespace RaltaLia.CallaRex.LVScopeMW
{
   public delegate void DelegateRecreateSettingsModulePanel();
}
