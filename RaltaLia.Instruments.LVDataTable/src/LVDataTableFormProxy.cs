/*
 * Exposes the data-table main form to other processes through .NET Remoting. The proxy is a
 * MarshalByRefObject that forwards each call to the wrapped form, casting it to
 * LVDataTableModuleForm for table, graph and settings operations. The constructor subscribes to
 * the form's Closing event, which raises a flag that SetLanguage checks before it changes
 * anything. Settings serialization goes through the application's LVDataTableModule rather than
 * through the form.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting;
using System.Collections;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVDataTable
{
    public class LVDataTableFormProxy:MarshalByRefObject, IWindowsFormProxy, IDataTableProxy, ISerializableProxy
    {
        /// <summary>
        /// Set by f_Closing when the form starts closing and never cleared, so from then on
        /// SetLanguage no longer touches localization or the stored language setting.
        /// </summary>
        private bool mInstrumentIsClosing;
        private Form mInstrumentMainForm;

        /// <summary>
        /// The form must really be an LVDataTableModuleForm: most forwarding methods below cast it,
        /// and any other Form type throws InvalidCastException at call time, not here.
        /// </summary>
        public LVDataTableFormProxy( Form f )
        {
            mInstrumentMainForm = f;
            mInstrumentMainForm.Closing += new System.ComponentModel.CancelEventHandler(this.f_Closing);

            mInstrumentIsClosing = false;
        }

        public Form Owner
        {
            set
            {
                mInstrumentMainForm.Owner = value;
            }
        }

        /// <summary>
        /// releaseParent runs on the form before it is closed.
        /// </summary>
        public void Close()
        {
            ((LVDataTableModuleForm)mInstrumentMainForm).releaseParent();
            mInstrumentMainForm.Close();
        }

        public Object GetRealObject()
        {
            return mInstrumentMainForm;
        }

        public delegate void SetLanguageGoodThread(string language);

        /// <summary>
        /// Remote callers arrive on non-UI threads. In that case the method re-invokes itself
        /// synchronously on the form's thread through Invoke and returns, so the second pass does
        /// the real work on the UI thread. The chosen language is both applied and written into the
        /// application's Language setting so it is kept with the other settings.
        /// </summary>
        public void SetLanguage(string language)
        {
            if (mInstrumentMainForm.InvokeRequired)
            {
                mInstrumentMainForm.Invoke(new SetLanguageGoodThread(SetLanguage), new object[] { language });
                return;
            }

            if (!mInstrumentIsClosing)
            {
                LVLanguage.SetLanguage(language);
                LVDataTable.GetApp().Settings[(int)LVDataTableAppSettings.Setting.Language].Value = language;
            }
        }

        public void ResetSettings()
        {
            ((LVDataTableModuleForm)mInstrumentMainForm).ResetSettings();
        }

        public void Show()
        {
            mInstrumentMainForm.Show();
        }

        public void Activate()
        {
            mInstrumentMainForm.Activate();
        }

        public void EndOpening()
        {
            ((LVDataTableModuleForm)mInstrumentMainForm).EndOpening();
        }

        public void AddTableSetting(string instrument, string instrumentName, System.Collections.ArrayList setting)
        {
            ((LVDataTableModuleForm)mInstrumentMainForm).AddTableSetting(instrument, instrumentName, setting);
        }

        public void RemoveTableSettings( string instrument )
        {
            ((LVDataTableModuleForm)mInstrumentMainForm).RemoveTableSettings( instrument );
        }

        public void AddTableData(System.Collections.ArrayList data)
        {
            ((LVDataTableModuleForm)mInstrumentMainForm).AddTableData(data);
        }

        public void DataAdded()
        {
            ((LVDataTableModuleForm)mInstrumentMainForm).DataAdded();
        }

        /// <summary>
        /// Recording maps to an acquisition request on the form, not a direct data write.
        /// </summary>
        public void RecordData()
        {
            ((LVDataTableModuleForm)mInstrumentMainForm).AddAcquisitionRequest();
        }

        public void GetGraphSetting( ref ArrayList setting, ref ArrayList units )
        {
            ((LVDataTableModuleForm)mInstrumentMainForm).GetGraphSetting( ref setting, ref units );
        }

        public void GetGraphData( ref ArrayList data )
        {
            ((LVDataTableModuleForm)mInstrumentMainForm).GetGraphData( ref data );
        }

        /// <summary>
        /// Returning null gives the object an infinite lease, so the remoting runtime does not
        /// disconnect this proxy however long clients stay idle.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return( null );
        }

        /// <summary>
        /// Settings come from the application's module, not the wrapped form. GetSettings replaces
        /// the reference with the object its helper builds, so the instance created here is only a
        /// placeholder for the ref argument.
        /// </summary>
        public IEmsSerializable GetSettings()
        {
            LVDataTableModule module = ((LVDataTableModule)LVDataTable.GetApp().Module);
            LVDataTableSerializable settings = new LVDataTableSerializable();
            module.GetSettings( ref settings );
            return settings;
        }

        public void SetSettings( IEmsSerializable serializedInstrument )
        {
            ((LVDataTableModule)LVDataTable.GetApp().Module).SetSettings((LVDataTableSerializable)serializedInstrument);
        }

        /// <summary>
        /// The version string is not used; this overload behaves exactly like the single-argument
        /// one.
        /// </summary>
        public void SetSettings( IEmsSerializable dataTableDeserialize, string version )
        {
            ((LVDataTableModule)LVDataTable.GetApp().Module).SetSettings( (LVDataTableSerializable)dataTableDeserialize );
        }

        /// <summary>
        /// Only records that closing has begun; the close is never cancelled.
        /// </summary>
        private void f_Closing( object sender, System.ComponentModel.CancelEventArgs e )
        {
            mInstrumentIsClosing = true;
        }

        /// <summary>
        /// Calls SetWindowPos with HWND_NOTOPMOST. SWP_NOSIZE and SWP_NOMOVE make Windows ignore
        /// the position and size passed in, so only the z-order band changes and the window is
        /// shown. The EventHandler signature lets it be attached directly to an event.
        /// </summary>
        internal void KeepInstrumentOnTop(object sender, EventArgs e)
        {
            RaltaLia.Win32.SetWindowPos((uint)(int)mInstrumentMainForm.Handle, (int)RaltaLia.Win32.SpecialWindowHandles.HWND_NOTOPMOST,
                mInstrumentMainForm.Location.X, mInstrumentMainForm.Location.Y,
                mInstrumentMainForm.Width, mInstrumentMainForm.Height,
                RaltaLia.Win32.SetWindowPosFlags.SWP_NOSIZE | RaltaLia.Win32.SetWindowPosFlags.SWP_NOMOVE | RaltaLia.Win32.SetWindowPosFlags.SWP_SHOWWINDOW);
        }
    }
}
