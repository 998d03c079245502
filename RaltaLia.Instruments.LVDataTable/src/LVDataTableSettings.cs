namespace RaltaLia.Instruments.LVDataTable
{
	/// <summary>
	/// Values of the data table's module setting 0.
	/// </summary>
	public class LVDataTableSettings
	{
		/// <summary>
		/// AskData (1) asks the instruments for a reading.
		/// </summary>
		public enum RecordMode
		{
			None = 0,
			AskData = 1
		}
	}
}
