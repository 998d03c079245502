using System;

namespace RaltaLia.Instruments.LVDataTable
{
	/// <summary>
	/// What a column of the table holds: the instrument and item it records, its label, mode,
	/// input, unit, description and width. Saved in the .tbl file.
	/// </summary>
	[Serializable]
	public class LVColumnInfo
	{
		private int mColNumber;
		private string mInstrument = "";
		private string mItem = "";
		private string mMode = "";
		private string mLabel = "";
		private string mUnit = "";
		private string mInput = "";
		private string mDescription = "";
		private int mWidth = 100;

		public LVColumnInfo(int colNumber)
		{
			mColNumber = colNumber;
		}

		public string Instrument { get { return mInstrument; } set { mInstrument = value; } }
		public string Item { get { return mItem; } set { mItem = value; } }
		public string Mode { get { return mMode; } set { mMode = value; } }
		public string Label { get { return mLabel; } set { mLabel = value; } }
		public string Unit { get { return mUnit; } set { mUnit = value; } }
		public string Input { get { return mInput; } set { mInput = value; } }
		public string Description { get { return mDescription; } set { mDescription = value; } }
		/// <summary>
		/// Width of the column in pixels (at least 2, the grid's minimum).
		/// </summary>
		public int Width { get { return mWidth; } set { mWidth = value; } }
	}
}
