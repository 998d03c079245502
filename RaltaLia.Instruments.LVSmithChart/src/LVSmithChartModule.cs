using System;
using System.Windows.Forms;
using RaltaLia;

namespace RaltaLia.Instruments.LVSmithChart
{
	/// <summary>
	/// Summary description for LVSmithChartModule.
	/// </summary>
	public abstract class LVSmithChartModule : LVModule, IInitializable
	{
		protected LVSmithChartModuleForm moduleForm;
		protected IntPtr mParentWindow;
		
		/// <summary>
		/// LVSmithChartModule constructor
		/// </summary>
		/// <param name="hParent">parent window from winform</param>
		public LVSmithChartModule(IntPtr hParent, LVSmithChartModuleSettings settings)
			: base()
		{			
			mParentWindow = hParent;
			this.mSettings = settings;
			// Settings are loaded under the name SmithChart here and saved under the same name in
			// Dispose. Both names must match for changes to carry over.
			this.mSettings.Load(new LVXmlSettingsPersistor("SmithChart"));
		}

		/// <summary>
		/// You must always call the base type function
		/// </summary>
		public override void Dispose()
		{
			// Saves before the base class disposes the module.
			this.mSettings.Save(new LVXmlSettingsPersistor("SmithChart"));
			base.Dispose();
		}

		/// <summary>
		/// Virtual initialize function
		/// </summary>
		/// <returns></returns>
		public virtual int Initialize()
		{
			// Must run before SettingsPanel is read. Until then moduleForm is null and that
			// property throws NullReferenceException.
			moduleForm = new LVSmithChartModuleForm(mParentWindow);
			this.Controls.Add(moduleForm);
			// Always reports 0.
			return 0;
		}

		/// <summary>
		/// Called when settings changed
		/// Allow any object that needs to act upon
		/// any settings changed to do so
		/// </summary>
		public virtual void OnSettingsChanged(object sender, System.EventArgs args)
		{

		}

		/// <summary>
		/// Read-only property for settings handling.
		/// </summary>
		public LVSmithChartSettingsPanel SettingsPanel
		{
			get 
			{ 
				return moduleForm.SmithChartSettingsPanel; 
			}
		}

		/// <summary>
		/// Starts instrument
		/// </summary>
		public override void StartInstrument (System.Type instrument)
		{
		}

		/// <summary>
		/// Initializes the acquisition (empty here)
		/// </summary>
		protected override void InitializeAcq ()
		{
		}

		/// <summary>
		/// Function for when an instrument is closing
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
		{
		}

		/// <summary>
		/// Function for when an instrument is loaded
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
		{
		}
		
		/// <summary>
		/// Function to allow remote communications
		/// </summary>
		/// <param name="types"></param>
		/// <param name="knownInstrumentName"></param>
		/// <param name="channelUri"></param>
		protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri)
		{
		}

	}
}
