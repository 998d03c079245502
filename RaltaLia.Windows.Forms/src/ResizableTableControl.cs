using System;
using System.Collections;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Table showing one data row (Data[0]) wrapped over as many grid rows as its width needs, like
	/// a memory dump: the first column gives the index of each grid row's first value and the
	/// header the offset of each column, both in the display base.
	/// </summary>
	public class ResizableTableControl : TableControl
	{
		/// <summary>
		/// Base the values are shown in; each value is its radix.
		/// </summary>
		public enum BaseMode
		{
			Base10 = 10,
			Base16 = 16,
		}

		private BaseMode mDisplayBaseMode = BaseMode.Base16;

		public BaseMode DisplayBaseMode
		{
			get { return mDisplayBaseMode; }
			set { mDisplayBaseMode = value; }
		}

		private int mFirstIndex;

		/// <summary>
		/// Index shown for the first value (a memory start address, for example); 0 by default.
		/// </summary>
		public int FirstIndex
		{
			get { return mFirstIndex; }
			set { mFirstIndex = value; }
		}

		/// <summary>
		/// Replaces the data by one row: paramRow becomes Data[0].
		/// </summary>
		public new void StoreData(ArrayList paramRow)
		{
			ArrayList aData = new ArrayList();
			aData.Add(paramRow);
			base.StoreData(aData);
		}

		/// <summary>
		/// Fits the number of columns to the width of the parent, then lays the table out again.
		/// </summary>
		public void ResizeTable()
		{
			if (Parent == null || CellWidth <= 0)
				return;
			int aColumns = (Parent.ClientSize.Width - Left - GetFirstColumnWidth()) / CellWidth;
			mColumns = (uint)Math.Max(1, aColumns);
			InitTable();
		}

		/// <summary>
		/// Keeps Columns and gives the grid as many rows as the values need.
		/// </summary>
		public override void InitTable()
		{
			int aCount = mData.Count > 0 ? ((ArrayList)mData[0]).Count : 0;
			if (mColumns == 0)
				mColumns = 1;
			mRows = (uint)Math.Max(1, (aCount + mColumns - 1) / mColumns);
			BuildGrid();
		}

		protected override string GetRowHeader(int paramRow)
		{
			return ToDisplayBase(mFirstIndex + paramRow * (int)mColumns);
		}

		protected override string GetColumnHeader(int paramColumn)
		{
			return ToDisplayBase(paramColumn);
		}

		protected override bool GetDataIndex(int paramRow, int paramColumn, out int paramDataRow, out int paramDataColumn)
		{
			paramDataRow = 0;
			paramDataColumn = paramRow * (int)mColumns + paramColumn;
			return mData.Count > 0 && paramDataColumn < ((ArrayList)mData[0]).Count;
		}

		private string ToDisplayBase(int paramValue)
		{
			return mDisplayBaseMode == BaseMode.Base16 ? paramValue.ToString("X") : paramValue.ToString();
		}
	}
}
