using System;

using RaltaLia;
using RaltaLia.Acq;

namespace RaltaLia.Instruments.LVAmVoltmeter
{
	/// <summary>
	/// Module of the ammeter/voltmeter: its settings, kept between runs, and its window. The
	/// program derives from it and adds the acquisition.
	/// </summary>
	public abstract class LVAmVoltmeterModule : LVModule, IInitializable
	{
		#region Public block
		public LVAmVoltmeterModule(IntPtr hParent, LVAmVoltmeterSettings settings)
			: base()
		{
			mParentWindow = hParent;
			mSettings = settings;
			mSettings.Load(new LVXmlSettingsPersistor("AmVoltmeter"));
		}

		public override void Dispose()
		{
			mSettings.Save(new LVXmlSettingsPersistor("AmVoltmeter"));
			base.Dispose();
		}

		public virtual void OnSettingsChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Adds the window to Controls and opens the acquisition.
		/// </summary>
		public abstract int Initialize();
		#endregion

		#region Implementation block
		/// <summary>
		/// Called when acquisition data are received.
		/// </summary>
		/// <param name="aData">Array of LVAcqData containing the information about
		/// data.</param>
		protected virtual void UpdateData(LVAcqData[] aData)
		{
		}

		protected abstract override void InitializeAcq();
		#endregion

		protected IntPtr mParentWindow;
	}
}
