using System.Collections;
using System.Windows.Forms;

namespace RaltaLia
{
	/// <summary>
	/// An instrument as its starting program sees it (by .NET Remoting): it tells when its window
	/// is loaded and when it closes.
	/// </summary>
	public interface IInstrument
	{
		event InstrumentClosingHandler Closing;
		event InstrumentLoadedHandler Loaded;
	}

	/// <summary>
	/// An instrument that switches the RF output of the acquisition box and tells its starting
	/// program when its own setting changes it.
	/// </summary>
	public interface IRFPower
	{
		event InstrumentSettingRFPowerHandler SettingRFPower;
		void SetRFPower(bool rfPower);
	}

	/// <summary>
	/// An instrument whose units (linear, logarithmic) change; it tells its starting program.
	/// </summary>
	public interface IChangeUnits
	{
		event InstrumentModifyingHandler ChangeUnitsEvent;
		void ChangeUnits();
	}

	/// <summary>
	/// The data table as its starting program sees it: it asks for the readings of the open
	/// instruments, which the program hands to its IDataTableProxy (AddTableData, DataAdded).
	/// </summary>
	public interface IDataTable
	{
		event InstrumentModifyingHandler AskingData;
	}

	/// <summary>
	/// The window of an instrument, driven from the program that started it.
	/// </summary>
	public interface IWindowsFormProxy
	{
		/// <summary>
		/// Window the instrument's window stays above.
		/// </summary>
		Form Owner { set; }
		void Close();
		object GetRealObject();
		void SetLanguage(string language);
		void ResetSettings();
		void Show();
		void Activate();
	}

	/// <summary>
	/// An instrument whose readings the data table records.
	/// </summary>
	public interface IDataInstrumentProxy
	{
		/// <summary>
		/// Columns (LVRecordSetting) the instrument fills and its shown name.
		/// </summary>
		void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting);
		void GetTableSettingPart2(ref string instrument, ref string instrumentName, ref ArrayList setting);
		/// <summary>
		/// Current readings (LVRecordData).
		/// </summary>
		void GetTableData(ref ArrayList data);
		void GetTableDataPart2(ref ArrayList data);
		void SetMWGain(int port, int gain);
		void SetRFPower(bool rfPower);
	}

	/// <summary>
	/// The data table, fed by the program with the instruments' columns and readings.
	/// </summary>
	public interface IDataTableProxy
	{
		void EndOpening();
		void AddTableSetting(string instrument, string instrumentName, ArrayList setting);
		void RemoveTableSettings(string instrument);
		void AddTableData(ArrayList data);
		void DataAdded();
		void RecordData();
		void GetGraphSetting(ref ArrayList setting, ref ArrayList units);
		void GetGraphData(ref ArrayList data);
	}

	/// <summary>
	/// The graph the data table draws its columns in.
	/// </summary>
	public interface IGraphProxy
	{
		void AddGraphSetting(ArrayList labels, ArrayList units);
		void AddGraphData(ArrayList data);
	}

	/// <summary>
	/// Saved state of an instrument ([Serializable]).
	/// </summary>
	public interface IEmsSerializable
	{
	}

	/// <summary>
	/// An instrument whose state is saved and given back.
	/// </summary>
	public interface ISerializableProxy
	{
		IEmsSerializable GetSettings();
		void SetSettings(IEmsSerializable serializedInstrument);
		void SetSettings(IEmsSerializable serializedInstrument, string version);
	}
}
