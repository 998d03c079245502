/*
 * Exposes the SWR meter's main form to the main program, and each call acts on the form directly.
 * Table export, gain, units, reset and Close cast the form to LVSWRMeterModuleForm, so the form
 * passed in must be of that type. Subscribing to the form's Closing event lets the proxy ignore
 * language changes once closing has begun.
 */
using System;

using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia;

namespace RaltaLia.Instruments.LVSWRMeter
{
    /// <summary>
    /// Proxy of the SWR meter's main form for the main program: window, language, table export and gain.
    /// </summary>
    public class LVSWRMeterFormProxy : System.MarshalByRefObject, IWindowsFormProxy, IDataInstrumentProxy
    {
        /// <summary>
        /// Set when the form's Closing event fires, and never set back to false.
        /// </summary>
        private bool mInstrumentIsClosing;       // True if and only if the instrument is about to close.
        private Form mInstrumentMainForm;

        public LVSWRMeterFormProxy(Form f)
        {
            mInstrumentMainForm = f;

            // note: f MUST NOT BE a Remoting object
            f.Closing += new CancelEventHandler( OnMainFormClosing );
            mInstrumentIsClosing = false;
        }


        public Form Owner
        {
            set { mInstrumentMainForm.Owner = value; }
        }

        public void Close()
        {
            ((LVSWRMeterModuleForm)mInstrumentMainForm).releaseParent();
            mInstrumentMainForm.Close();
        }

        public object GetRealObject()
        {
            return mInstrumentMainForm;
        }

        public void SetLanguage( string language )
        {
            // Once the form is closing, neither the language nor the stored Language setting
            // changes.
            if ( !mInstrumentIsClosing )
            {
                Localization.LVLanguage.SetLanguage( language );
                // The new language is also stored in the application settings under the Language
                // id.
                LVSWRMeter.GetApp().Settings[(int)LVSWRMeterAppSettings.Setting.Language].Value = language;
            }
        }

        public void ResetSettings()
        {
            ((LVSWRMeterModuleForm)mInstrumentMainForm).ResetSettings();
        }

        public void Show()
        {
            mInstrumentMainForm.Show();
        }

        /// <summary>
        /// The form fills all three ref arguments.
        /// </summary>
        public void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
        {
            ((LVSWRMeterModuleForm)mInstrumentMainForm).GetTableSetting(ref instrument, ref instrumentName, ref setting);
        }

        public void GetTableSettingPart2(ref string instrument, ref string instrumentName, ref ArrayList setting)
        {
            // Only the first part of the table setting is supported; this call always throws.
            throw new System.NotSupportedException();
        }

        public void GetTableData(ref ArrayList data)
        {
            ((LVSWRMeterModuleForm)mInstrumentMainForm).GetTableData(ref data);
        }

        public void GetTableDataPart2(ref ArrayList data)
        {
            // Only the first part of the table data is supported; this call always throws.
            throw new System.NotSupportedException();
        }
        public void SetMWGain(int port, int gain)
        {
            ((LVSWRMeterModuleForm)mInstrumentMainForm).SetMWGain(port, gain);
        }
        public void SetRFPower(bool rfPower)
        {
            // The SWR meter has no RF output of its own.
        }

        public void GetUnits(ref string units)
        {
            // units is overwritten with the form's value, whatever the caller passed in.
            units = ((LVSWRMeterModuleForm)mInstrumentMainForm).GetUnits();
        }

        public override object InitializeLifetimeService()
        {
            return null;    // LVSWRMeterFormProxy objects should never be destroyed
        }

        public void Activate()
        {
            // Unlike Show, Activate always throws, so callers must not use it on this proxy.
            throw new System.NotSupportedException();
        }

        private void OnMainFormClosing( object sender, CancelEventArgs e )
        {
            mInstrumentIsClosing = true;
        }
    }
}
