using System;
using System.Collections;

using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Instruments.LVDataTable
{
	/// <summary>
	/// A data table document (.tbl): the number of columns and rows, one LVColumnInfo per column
	/// and, per column, its cells as strings (null for an empty cell). Every change marks the
	/// document modified.
	/// </summary>
	[Serializable]
	public class LVDataTableFile : LVFile
	{
		private int mNbrCol;
		private int mNbrRow;
		private ArrayList mColInfo = new ArrayList();
		private ArrayList mData = new ArrayList();

		public LVDataTableFile()
		{
		}

		public int NbrCol
		{
			get { return mNbrCol; }
			set { mNbrCol = value; Modified = true; }
		}

		public int NbrRow
		{
			get { return mNbrRow; }
			set { mNbrRow = value; Modified = true; }
		}

		public void SetColInfo(int col, LVColumnInfo colInfo)
		{
			while (mColInfo.Count <= col)
				mColInfo.Add(null);
			mColInfo[col] = colInfo;
			Modified = true;
		}

		/// <summary>
		/// The column's info; a column never described gets a blank one.
		/// </summary>
		public LVColumnInfo GetColInfo(int col)
		{
			if (col < mColInfo.Count && mColInfo[col] != null)
				return (LVColumnInfo)mColInfo[col];
			return new LVColumnInfo(col);
		}

		/// <summary>
		/// The column's cells, at least NbrRow of them (null where empty).
		/// </summary>
		public ArrayList GetData(int col)
		{
			ArrayList data = new ArrayList();
			if (col < mData.Count && mData[col] != null)
				data.AddRange((ArrayList)mData[col]);
			while (data.Count < mNbrRow)
				data.Add(null);
			return data;
		}

		public void SetData(int col, ArrayList data)
		{
			while (mData.Count <= col)
				mData.Add(null);
			mData[col] = data;
			Modified = true;
		}
	}
}
