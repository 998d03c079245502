/*
 * Wraps an IMWDaiController created by the factory. Initialize shows a progress popup and tries to
 * connect up to three times, 500 ms apart. It stores the result in the app's Connected setting,
 * shows a message box on failure and returns the connection state. Dispose disconnects the
 * controller and drops it.
 */
using System;
using System.Threading;
using System.Reflection;
using RaltaLia;
using RaltaLia.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.CallaRex.Acq;
using System.Windows.Forms;
using RaltaLia.AcqInterfaces;
using RaltaLia.Localization;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.CallaRex
{
    public class CallaRexFunctionality : LVMWDaiFunctionality
    {               
        public CallaRexFunctionality(IFactory acqFactory)
        {
            mController = (IMWDaiController)acqFactory.CreateInstance(typeof(IMWDaiController), null);
        }

        ~CallaRexFunctionality()
        {
        }
        
        public ConnectState Connected
        {
            // Returns ConnectState.Connected without checking the controller.
            get { return ConnectState.Connected; }
        }

        public override bool Initialize()
        {
            LVMessagePopper.Show(LVLanguage.GetText("LKEY_130", Assembly.GetExecutingAssembly()));
            #region Connection Init
            int i = 0;
            // The do-while always makes one attempt. If every attempt fails, i reaches 3 and the
            // loop stops after about 1.5 s of sleeping.
            do
            {
                ((LVMWDaiController)mController).Connect();
                Thread.Sleep(500);
                i++;
            } while (!((LVMWDaiController)mController).Connected && i < 3);
            
            CallaRex.GetApp().Settings[(int)CallaRexSettings.Setting.Connected].Value = ((LVMWDaiController)mController).Connected;
            if (!((LVMWDaiController)mController).Connected)
            {
                // Turns the literal "\n" and "\t" sequences in the localized text into real line
                // breaks and tabs.
                MessageBox.Show(LVLanguage.GetText("LKEY_128", Assembly.GetExecutingAssembly()).Replace("\\n", "\n").Replace("\\t", "\t"), LVLanguage.GetText("LKEY_129", Assembly.GetExecutingAssembly()),
                        MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            }
            #endregion
            // The popup is updated, not closed, so it stays visible after this method returns.
            LVMessagePopper.SetMessage(LVLanguage.GetText("LKEY_131", Assembly.GetExecutingAssembly()));
            return ((LVMWDaiController)mController).Connected;
        }

        public void Dispose()
        {
            // Exceptions are swallowed. If Disconnect throws, mController is not set to null.
            try
            {
                ((IMWDaiController)mController).Disconnect();
                mController = null;
            }
            catch
            { }
        }
    }
}
