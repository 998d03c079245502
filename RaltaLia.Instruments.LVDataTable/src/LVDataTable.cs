using System;
using System.Threading;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVDataTable
{
	/// <summary>
	/// The data table instrument: it serves its factory for the program that started it, tells it
	/// when the table's settings or data change and when it asks for the instruments' readings,
	/// and opens the graph of its columns.
	/// </summary>
	public class LVDataTable : LVInstrument, IInstrument, IDataTable
	{
		protected LVDataTableModule module;
		protected static Type dataTableType;

		/// <summary>
		/// Creates the data table of the module (whose form exists) and serves its factory; uri is
		/// the address of the starting program's acquisition factory, ahMainWnd its main window.
		/// </summary>
		public LVDataTable(LVDataTableModule dataTableModule, string uri, string ahMainWnd)
			: base((IFactory)Activator.GetObject(typeof(IFactory), uri), ahMainWnd)
		{
			InitRemoteService(typeof(LVDataTable), typeof(LVDataTableFactory), 9185);

			mMainForm = dataTableModule.ModuleForm;
			module = dataTableModule;
			dataTableType = this.GetType();

			mSettings = new LVDataTableAppSettings();

			mMainForm.Closed += new EventHandler(OnMainFormClosing);
			mMainForm.Load += new EventHandler(OnMainFormLoading);
		}

		public override void Dispose()
		{
			mMainForm.Closed -= new EventHandler(OnMainFormClosing);
			mMainForm.Load -= new EventHandler(OnMainFormLoading);
			module.Dispose();
			base.Dispose();
		}

		public static LVDataTable GetApp()
		{
			return (LVDataTable)LVApp.GetApp(dataTableType);
		}

		/// <summary>
		/// The module in which the data table was created.
		/// </summary>
		public LVDataTableModule Module
		{
			get { return module; }
		}

		#region Events
		public event InstrumentClosingHandler Closing;
		public event InstrumentLoadedHandler Loaded;
		/// <summary>
		/// The columns of the table changed (the graph takes its labels again).
		/// </summary>
		public event InstrumentModifyingSettingsHandler ModifyingSettings;
		/// <summary>
		/// The values of the table changed (the graph takes its data again).
		/// </summary>
		public event InstrumentModifyingHandler ModifyingData;
		/// <summary>
		/// The table asks the starting program for the readings of the open instruments
		/// (AddTableData, then DataAdded).
		/// </summary>
		public event InstrumentModifyingHandler AskingData;

		public void ModifySettings()
		{
			if (ModifyingSettings != null)
				ModifyingSettings(new LVInstrumentEventArgs(this));
		}

		public void ModifyData()
		{
			if (ModifyingData != null)
				ModifyingData(new LVInstrumentEventArgs(this));
		}

		public void AskData()
		{
			if (AskingData != null)
				AskingData(new LVInstrumentEventArgs(this));
		}
		#endregion

		/// <summary>
		/// Opens the graph of the table's columns (its assembly absent: nothing).
		/// </summary>
		public void OpenGraph()
		{
			module.StartInstrument(Type.GetType("RaltaLia.Instruments.LVGraph.LVGraph, LVGraph"));
		}

		/// <summary>
		/// Starts the execution of the form and does not return until the form has closed.
		/// </summary>
		public void run()
		{
			Application.Run(mMainForm);
		}

		/// <summary>
		/// When the main form is loaded: the starting program is told (it may subscribe late).
		/// </summary>
		private void OnMainFormLoading(object sender, EventArgs e)
		{
			for (int i = 0; (Loaded == null) && (i < 10); ++i)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}
			if (Loaded != null)
				Loaded(new LVInstrumentEventArgs(this));
		}

		private void OnMainFormClosing(object sender, EventArgs e)
		{
			if (Closing != null)
				Closing(new LVInstrumentEventArgs(this));
			Dispose();
		}
	}
}
