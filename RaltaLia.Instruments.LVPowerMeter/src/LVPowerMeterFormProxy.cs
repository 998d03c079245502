/*
 * Lets a remoting client drive the power meter's main form: the proxy is a MarshalByRefObject that
 * forwards calls to the form cast to LVPowerMeterModuleForm. A handler on the form's Closing event
 * sets mInstrumentIsClosing, and after that SetLanguage does nothing. Returning null from
 * InitializeLifetimeService keeps the proxy alive however long it sits idle. The Part2 methods and
 * Activate throw NotSupportedException.
 */
using System;

using System.Collections;
using System.ComponentModel;



using System.Windows.Forms;

using RaltaLia;

namespace RaltaLia.Instruments.LVPowerMeter
{
    /// <summary>
    /// Description résumée de LVPowerMeterFormProxy.
    /// </summary>
    public class LVPowerMeterFormProxy : System.MarshalByRefObject, IWindowsFormProxy, IDataInstrumentProxy
    {
        private bool mInstrumentIsClosing;       // True if and only if the instrument is about to close.
        private Form mInstrumentMainForm;

        public LVPowerMeterFormProxy(Form f)
        {
            // Every forwarding method casts this to LVPowerMeterModuleForm, so any other Form type
            // makes those calls throw InvalidCastException.
            mInstrumentMainForm = f;

            // note: f MUST NOT BE a Remoting object
            f.Closing += new CancelEventHandler( OnMainFormClosing );
            mInstrumentIsClosing = false;
        }


        public Form Owner
        {
            set { mInstrumentMainForm.Owner = value; }
        }

        /// <summary>
        /// releaseParent runs before Close; Close then raises Closing, whose handler sets
        /// mInstrumentIsClosing.
        /// </summary>
        public void Close()
        {
            ((LVPowerMeterModuleForm)mInstrumentMainForm).releaseParent();
            mInstrumentMainForm.Close();
        }

        public object GetRealObject()
        {
            return mInstrumentMainForm;
        }

        public void SetLanguage( string language )
        {
            // Once the form starts closing, neither the global language nor the stored Language
            // setting is changed.
            if ( !mInstrumentIsClosing )
            {
                Localization.LVLanguage.SetLanguage( language );
                // Keeps the Language setting, index 0 of Setting, equal to the language just
                // applied.
                LVPowerMeter.GetApp().Settings[(int)LVPowerMeterAppSettings.Setting.Language].Value = language;
            }
        }

        public void ResetSettings()
        {
            ((LVPowerMeterModuleForm)mInstrumentMainForm).ResetSettings();
        }

        public void Show()
        {
            mInstrumentMainForm.Show();
        }

        /// <summary>
        /// Over remoting, ref arguments are sent back to the caller, so the form's changes to
        /// instrument, instrumentName and setting reach the client.
        /// </summary>
        public void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
        {
            ((LVPowerMeterModuleForm)mInstrumentMainForm).GetTableSetting(ref instrument, ref instrumentName, ref setting);
        }

        public void GetTableSettingPart2(ref string instrument, ref string instrumentName, ref ArrayList setting)
        {
            throw new System.NotSupportedException();
        }

        public void GetTableData(ref ArrayList data)
        {
            ((LVPowerMeterModuleForm)mInstrumentMainForm).GetTableData(ref data);
        }

        public void GetTableDataPart2(ref ArrayList data)
        {
            throw new System.NotSupportedException();
        }
        public void SetMWGain(int port, int gain)
        {
            ((LVPowerMeterModuleForm)mInstrumentMainForm).SetMWGain(port, gain);
        }
        public void SetRFPower(bool rfPower)
        {
            //Call PowerMeter "SetRFPower" method.
            ((LVPowerMeterModuleForm)mInstrumentMainForm).SetRFPower(rfPower);
        }

        public void GetUnits(ref string units)
        {
            units = ((LVPowerMeterModuleForm)mInstrumentMainForm).GetUnits();
        }

        /// <summary>
        /// A null lease means the remoting runtime never disconnects the proxy for inactivity.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;    // LVPowerMeterFormProxy objects should never be destroyed
        }

        public void Activate()
        {
            throw new System.NotSupportedException();
        }

        private void OnMainFormClosing( object sender, CancelEventArgs e )
        {
            mInstrumentIsClosing = true;
        }

        internal void KeepInstrumentOnTop(object sender, System.EventArgs e)
        {
            // With HWND_NOTOPMOST, SWP_NOSIZE and SWP_NOMOVE, Windows ignores the position and
            // size passed and changes only the z-order: the form is shown and placed above windows
            // that are not topmost, without itself becoming topmost.
            RaltaLia.Win32.SetWindowPos((uint)mInstrumentMainForm.Handle, (int)RaltaLia.Win32.SpecialWindowHandles.HWND_NOTOPMOST, mInstrumentMainForm.Location.X, mInstrumentMainForm.Location.Y, mInstrumentMainForm.Width, mInstrumentMainForm.Height, RaltaLia.Win32.SetWindowPosFlags.SWP_NOSIZE | RaltaLia.Win32.SetWindowPosFlags.SWP_NOMOVE | RaltaLia.Win32.SetWindowPosFlags.SWP_SHOWWINDOW);
        }
    }
}
