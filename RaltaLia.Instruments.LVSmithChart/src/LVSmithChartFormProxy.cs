using System;
using System.Collections;
using RaltaLia;
using RaltaLia.Localization;
using System.Windows.Forms;

namespace RaltaLia.Instruments.LVSmithChart
{
	/// <summary>
	/// Summary description for LVSmithChartFormProxy.
	/// Note: This class must be MarshalByRefObject for remoting to work
	/// </summary>
	public class LVSmithChartFormProxy : MarshalByRefObject, IWindowsFormProxy, IDataInstrumentProxy
	{	
		// true if the instrument is closing
		private bool mInstrumentIsClosing;

		// form linked to the instrument
		private System.Windows.Forms.Form mInstrumentMainForm;

		/// <summary>
		/// Sets the owner of the form associated to the instrument
		/// </summary>
		public System.Windows.Forms.Form Owner
		{
			set 
			{
				// Only a setter exists, so the owner cannot be read back through the proxy.
				mInstrumentMainForm.Owner = value;
			}
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public LVSmithChartFormProxy(System.Windows.Forms.Form f)
		{
			// Any Form is accepted, but Close, ResetSettings, GetTableSetting and GetTableData
			// cast it to LVSmithChartModuleForm. Any other form makes those calls throw
			// InvalidCastException.
			mInstrumentMainForm = f;
			// The flag is set as soon as closing starts and is never cleared, so SetLanguage
			// ignores every later call.
			f.Closing += new System.ComponentModel.CancelEventHandler (f_Closing);
			mInstrumentIsClosing = false;
		}

		/// <summary>
		/// To close the form
		/// </summary>
		public void Close()
		{			
			((LVSmithChartModuleForm)this.mInstrumentMainForm).releaseParent();			
			mInstrumentMainForm.Close();					
		}

		/// <summary>
		/// Returns the real object (and not the proxy)
		/// The object will not be passed across a remoting boundary
		/// but will stay on the local side.
		/// </summary>
		public object GetRealObject()
		{
			// Hands back the form itself, which only a caller in the same app domain can use.
			return (mInstrumentMainForm);
		}

		/// <summary>
		/// To set the Smith chart language
		/// </summary>
		/// <param name="language">language</param>
		public void SetLanguage(string language)
		{
			if(!mInstrumentIsClosing)
			{
				LVLanguage.SetLanguage(language); 
				// The stored Language setting is updated after the UI language switches, so the
				// two stay in step.
				LVSmithChart.GetApp().Settings[(int)LVSmithChartAppSettings.Setting.Language].Value = language;
			}
		}

		/// <summary>
		/// To reset the settings
		/// </summary>
		public void ResetSettings()
		{
			((LVSmithChartModuleForm)this.mInstrumentMainForm).ResetSettings();
		}
		
		/// <summary>
		/// To show the Smith chart form
		/// </summary>
		public void Show()
		{
			mInstrumentMainForm.Show();
		}

		/// <summary>
		/// Interface IDataInstrumentProxy implementation. 
		/// </summary>
		public void GetTableSetting(ref string instrument,
			ref string instrumentName, ref ArrayList setting)
		{
			((LVSmithChartModuleForm)this.mInstrumentMainForm).GetTableSetting(ref instrument, ref instrumentName, ref setting);
		}

		public void GetTableSettingPart2(ref string instrument,
			ref string instrumentName, ref ArrayList setting)
		{
			throw new NotSupportedException();
		}
	
		public void GetTableData(ref ArrayList data)
		{
			((LVSmithChartModuleForm)this.mInstrumentMainForm).GetTableData(ref data);
		}

		public void GetTableDataPart2(ref ArrayList data)
		{
			throw new NotSupportedException();
		}

		public void SetMWGain(int port, int gain)
		{

		}

		public void SetRFPower(bool rfPower)
		{

		}

		/// <summary>
		/// Returning null gives the proxy an unlimited lease, so it lives until the app domain
		/// ends.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// avoids the object to be killed after 5 Minutes
			return null;
		}

		/// <summary>
		/// Not supported by the Smith chart. 
		/// It is implemented to implement IDataInstrumentProxy
		/// </summary>
		public void Activate()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// when the instrument is closing
		/// </summary>
		private void f_Closing (object sender, System.ComponentModel.CancelEventArgs e)
		{
			mInstrumentIsClosing = true;
		}

		/// <summary>
		/// To always have the window on the top
		/// </summary>
		internal void KeepInstrumentOnTop(object sender, EventArgs e)
		{
			// set always on top
			RaltaLia.Win32.SetWindowPos((uint)(int)mInstrumentMainForm.Handle, 
				(int)RaltaLia.Win32.SpecialWindowHandles.HWND_NOTOPMOST,
				mInstrumentMainForm.Location.X,
				mInstrumentMainForm.Location.Y,
				mInstrumentMainForm.Width,
				mInstrumentMainForm.Height,
				RaltaLia.Win32.SetWindowPosFlags.SWP_NOSIZE | RaltaLia.Win32.SetWindowPosFlags.SWP_NOMOVE | RaltaLia.Win32.SetWindowPosFlags.SWP_SHOWWINDOW);
		}
	}
}
