/*
 * Lets the main program drive the ammeter/voltmeter window across remoting by passing each call on
 * to the form, most of them after a cast to LVAmVoltmeterModuleForm, so the form given to the
 * constructor must be of that type. A handler on the form's Closing event raises a flag, and once
 * it is raised, later language changes are ignored.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia;

namespace RaltaLia.Instruments.LVAmVoltmeter
{
	/// <summary>
	/// Remote handle the main program holds on the ammeter/voltmeter window.
	/// </summary>
	public class LVAmVoltmeterFormProxy : System.MarshalByRefObject, IWindowsFormProxy, IDataInstrumentProxy
	{
		private bool mInstrumentIsClosing;	// True if and only if the instrument is about to close.
		private Form mInstrumentMainForm;

		public LVAmVoltmeterFormProxy(Form f)
		{
			mInstrumentMainForm = f;
			// This subscription is what sets mInstrumentIsClosing; nothing in this class clears
			// the flag once it is set.
			f.Closing += new CancelEventHandler(OnMainFormClosing);
		}

		public Form Owner
		{
			set { mInstrumentMainForm.Owner = value; }
		}

		/// <summary>
		/// Form.Close raises the Closing event, so after this call OnMainFormClosing has set
		/// mInstrumentIsClosing.
		/// </summary>
		public void Close()
		{
			((LVAmVoltmeterModuleForm)mInstrumentMainForm).releaseParent();
			mInstrumentMainForm.Close();
		}

		public object GetRealObject()
		{
			return mInstrumentMainForm;
		}

		public void SetLanguage(string language)
		{
			// While the window is closing, nothing is translated or stored; otherwise the window
			// is translated and the language is written to the program's Language setting.
			if (!mInstrumentIsClosing)
			{
				((LVAmVoltmeterModuleForm)mInstrumentMainForm).Translate(language);
				LVAmVoltmeter.GetApp().Settings[(int)LVAmVoltmeterAppSettings.Setting.Language].Value = language;
			}
		}

		public void ResetSettings()
		{
			((LVAmVoltmeterModuleForm)mInstrumentMainForm).ResetSettings();
		}

		public void Show()
		{
			mInstrumentMainForm.Show();
		}

		public void Activate()
		{
			mInstrumentMainForm.Activate();
		}

		public void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			((LVAmVoltmeterModuleForm)mInstrumentMainForm).GetTableSetting(ref instrument, ref instrumentName, ref setting);
		}

		/// <summary>
		/// This instrument gives no second part of the table, so callers get NotSupportedException.
		/// </summary>
		public void GetTableSettingPart2(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			throw new System.NotSupportedException();
		}

		public void GetTableData(ref ArrayList data)
		{
			((LVAmVoltmeterModuleForm)mInstrumentMainForm).GetTableData(ref data);
		}

		public void GetTableDataPart2(ref ArrayList data)
		{
			throw new System.NotSupportedException();
		}

		public void SetMWGain(int port, int gain)
		{
			((LVAmVoltmeterModuleForm)mInstrumentMainForm).SetMWGain(port, gain);
		}

		/// <summary>
		/// The ammeter/voltmeter has no RF power control.
		/// </summary>
		public void SetRFPower(bool rfPower)
		{
		}

		/// <summary>
		/// A null lease never expires, so the main program's remote reference stays valid until the
		/// process ends.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;	// The proxy lives as long as the instrument
		}

		private void OnMainFormClosing(object sender, CancelEventArgs e)
		{
			mInstrumentIsClosing = true;
		}
	}
}
