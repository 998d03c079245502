using System;

namespace RaltaLia
{
	/// <summary>
	/// A column of the data table: the instrument, the reading (item) and its unit, and where the
	/// table shows it.
	/// </summary>
	[Serializable]
	public class LVRecordSetting
	{
		private string mInstrument = "";
		private string mItem = "";
		private string mMode = "";
		private string mUnit = "";
		private string mDescription = "";
		private string mInput = "";
		private int mColNumber = -1;
		private bool mEnabled;

		public LVRecordSetting()
		{
		}

		public LVRecordSetting(string paramInstrument, string paramItem, string paramUnit, string paramDescription)
		{
			mInstrument = paramInstrument;
			mItem = paramItem;
			mUnit = paramUnit;
			mDescription = paramDescription;
		}

		public string Instrument { get { return mInstrument; } set { mInstrument = value; } }
		public string Item { get { return mItem; } set { mItem = value; } }
		public string Mode { get { return mMode; } set { mMode = value; } }
		public string Unit { get { return mUnit; } set { mUnit = value; } }
		public string Description { get { return mDescription; } set { mDescription = value; } }
		public string Input { get { return mInput; } set { mInput = value; } }
		/// <summary>
		/// Column of the table; -1 when not shown.
		/// </summary>
		public int ColNumber { get { return mColNumber; } set { mColNumber = value; } }
		public bool Enabled { get { return mEnabled; } set { mEnabled = value; } }
	}

	/// <summary>
	/// A reading of an instrument for the data table.
	/// </summary>
	[Serializable]
	public class LVRecordData
	{
		private string mInstrument = "";
		private string mItem = "";
		private object mData;

		public LVRecordData()
		{
		}

		public LVRecordData(string paramInstrument, string paramItem, float paramData)
		{
			mInstrument = paramInstrument;
			mItem = paramItem;
			mData = paramData;
		}

		public string Instrument { get { return mInstrument; } set { mInstrument = value; } }
		public string Item { get { return mItem; } set { mItem = value; } }
		public object Data { get { return mData; } set { mData = value; } }
	}
}
