using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia;

namespace RaltaLia.Instruments.LVScope
{
	/// <summary>
	/// Proxy of the oscilloscope's window for the main program: window, language and the gain of
	/// the box's ports.
	/// </summary>
	public class LVScopeFormProxy : MarshalByRefObject, IWindowsFormProxy, IDataInstrumentProxy
	{
		private bool mInstrumentIsClosing;
		private Form mInstrumentMainForm;

		public LVScopeFormProxy(Form f)
		{
			mInstrumentMainForm = f;
			f.Closing += new CancelEventHandler(OnMainFormClosing);
		}

		public Form Owner
		{
			set { mInstrumentMainForm.Owner = value; }
		}

		public void Close()
		{
			mInstrumentMainForm.BeginInvoke(new MethodInvoker(mInstrumentMainForm.Close));
		}

		public object GetRealObject()
		{
			return mInstrumentMainForm;
		}

		public void SetLanguage(string language)
		{
			if (!mInstrumentIsClosing)
			{
				mInstrumentMainForm.BeginInvoke(new MethodInvoker(delegate
				{
					Localization.LVLanguage.SetLanguage(language);
					LVScope.GetApp().Settings[LVScopeAppSettings.SETTING_LANGUAGE].Value = language;
				}));
			}
		}

		public void ResetSettings()
		{
		}

		public void Show()
		{
			mInstrumentMainForm.BeginInvoke(new MethodInvoker(mInstrumentMainForm.Show));
		}

		public void Activate()
		{
			mInstrumentMainForm.BeginInvoke(new MethodInvoker(mInstrumentMainForm.Activate));
		}

		/// <summary>
		/// The oscilloscope gives no rows to the data table.
		/// </summary>
		public void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			setting.Clear();
		}

		public void GetTableSettingPart2(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			throw new NotSupportedException();
		}

		public void GetTableData(ref ArrayList data)
		{
			data.Clear();
		}

		public void GetTableDataPart2(ref ArrayList data)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gain (1, 2 or 4) the main program set on a port of the box.
		/// </summary>
		public void SetMWGain(int port, int gain)
		{
			((LVScopeModuleForm)mInstrumentMainForm).SetMWGain(port, gain);
		}

		public void SetRFPower(bool rfPower)
		{
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		private void OnMainFormClosing(object sender, CancelEventArgs e)
		{
			mInstrumentIsClosing = true;
		}
	}
}
