using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Grid of cells showing Data, a list of rows (each an ArrayList of values). A header row
	/// numbers the columns and a first column numbers the rows; the data cells can be edited
	/// unless DataReadOnly is set, and an edit is written back into Data.
	/// </summary>
	public class TableControl : UserControl
	{
		#region Fields
		protected ArrayList mData = new ArrayList();
		protected uint mRows = 1;
		protected uint mColumns = 1;
		private int mCellWidth = 80;
		private int mCellHeight = 20;
		private BorderStyle mCellBorderStyle = BorderStyle.FixedSingle;
		private HorizontalAlignment mDataAlignment = HorizontalAlignment.Right;
		private Color mDataBackColor = SystemColors.Window;
		private uint mDataMaxLength = 32767;
		private bool mDataReadOnly;
		private ContentAlignment mFirstColumnAlignment = ContentAlignment.MiddleLeft;
		private Color mFirstColumnBackColor = SystemColors.Control;
		private ContentAlignment mHeaderAlignment = ContentAlignment.MiddleCenter;
		private Color mHeaderBackColor = SystemColors.Control;
		private bool mHeaderDisplay = true;
		#endregion

		#region Properties
		/// <summary>
		/// Rows of the table, each an ArrayList of cell values.
		/// </summary>
		public ArrayList Data
		{
			get { return mData; }
		}

		public uint Rows
		{
			get { return mRows; }
			set { mRows = value; }
		}

		public uint Columns
		{
			get { return mColumns; }
			set { mColumns = value; }
		}

		public int CellWidth
		{
			get { return mCellWidth; }
			set { mCellWidth = value; }
		}

		/// <summary>
		/// Width of every column; the table is laid out again.
		/// </summary>
		public int ColumnWidth
		{
			set
			{
				mCellWidth = value;
				InitTable();
			}
		}

		public int CellHeight
		{
			get { return mCellHeight; }
			set { mCellHeight = value; }
		}

		public BorderStyle CellBorderStyle
		{
			get { return mCellBorderStyle; }
			set { mCellBorderStyle = value; }
		}

		public HorizontalAlignment DataAlignment
		{
			get { return mDataAlignment; }
			set { mDataAlignment = value; }
		}

		public Color DataBackColor
		{
			get { return mDataBackColor; }
			set { mDataBackColor = value; }
		}

		/// <summary>
		/// Longest text a data cell takes.
		/// </summary>
		public uint DataMaxLength
		{
			get { return mDataMaxLength; }
			set { mDataMaxLength = value; }
		}

		public bool DataReadOnly
		{
			get { return mDataReadOnly; }
			set
			{
				mDataReadOnly = value;
				foreach (Control aCell in Controls)
					if (aCell is TextBox)
						((TextBox)aCell).ReadOnly = value;
			}
		}

		public ContentAlignment FirstColumnAlignment
		{
			get { return mFirstColumnAlignment; }
			set { mFirstColumnAlignment = value; }
		}

		public Color FirstColumnBackColor
		{
			get { return mFirstColumnBackColor; }
			set { mFirstColumnBackColor = value; }
		}

		public ContentAlignment HeaderAlignment
		{
			get { return mHeaderAlignment; }
			set { mHeaderAlignment = value; }
		}

		public Color HeaderBackColor
		{
			get { return mHeaderBackColor; }
			set { mHeaderBackColor = value; }
		}

		public bool HeaderDisplay
		{
			get { return mHeaderDisplay; }
			set { mHeaderDisplay = value; }
		}
		#endregion

		/// <summary>
		/// Replaces the data; InitTable shows it.
		/// </summary>
		public void StoreData(ArrayList paramData)
		{
			mData = paramData;
		}

		/// <summary>
		/// Rebuilds the grid from Data: one grid row per data row, as many columns as the longest
		/// row. Without data the grid keeps Rows x Columns empty cells.
		/// </summary>
		public virtual void InitTable()
		{
			if (mData.Count > 0)
			{
				mRows = (uint)mData.Count;
				mColumns = 0;
				foreach (ArrayList aRow in mData)
					mColumns = Math.Max(mColumns, (uint)aRow.Count);
			}
			BuildGrid();
		}

		/// <summary>
		/// Text of the first-column cell of grid row paramRow.
		/// </summary>
		protected virtual string GetRowHeader(int paramRow)
		{
			return (paramRow + 1).ToString();
		}

		protected virtual string GetColumnHeader(int paramColumn)
		{
			return (paramColumn + 1).ToString();
		}

		/// <summary>
		/// Place in Data of the cell shown at grid row paramRow, column paramColumn; false when
		/// that cell holds no value.
		/// </summary>
		protected virtual bool GetDataIndex(int paramRow, int paramColumn, out int paramDataRow, out int paramDataColumn)
		{
			paramDataRow = paramRow;
			paramDataColumn = paramColumn;
			return paramRow < mData.Count && paramColumn < ((ArrayList)mData[paramRow]).Count;
		}

		/// <summary>
		/// Width of the first column: one cell, or the widest row header's text.
		/// </summary>
		protected int GetFirstColumnWidth()
		{
			int aWidth = mCellWidth;
			for (int r = 0; r < mRows; r++)
				aWidth = Math.Max(aWidth, TextRenderer.MeasureText(GetRowHeader(r), Font).Width);
			return aWidth;
		}

		/// <summary>
		/// Lays out the header, the first column and Rows x Columns data cells.
		/// </summary>
		protected void BuildGrid()
		{
			SuspendLayout();
			while (Controls.Count > 0)
				Controls[0].Dispose();
			int aLeft = GetFirstColumnWidth();

			int aTop = 0;
			if (mHeaderDisplay)
			{
				for (int c = 0; c < mColumns; c++)
					AddLabel(GetColumnHeader(c), aLeft + c * mCellWidth, 0, mCellWidth, mHeaderAlignment, mHeaderBackColor);
				aTop = mCellHeight;
			}
			for (int r = 0; r < mRows; r++)
			{
				int aY = aTop + r * mCellHeight;
				AddLabel(GetRowHeader(r), 0, aY, aLeft, mFirstColumnAlignment, mFirstColumnBackColor);
				for (int c = 0; c < mColumns; c++)
				{
					int aDataRow, aDataColumn;
					bool aHasValue = GetDataIndex(r, c, out aDataRow, out aDataColumn);
					TextBox aCell = new TextBox();
					aCell.BorderStyle = mCellBorderStyle;
					aCell.TextAlign = mDataAlignment;
					aCell.BackColor = mDataBackColor;
					aCell.MaxLength = (int)mDataMaxLength;
					aCell.SetBounds(aLeft + c * mCellWidth, aY, mCellWidth, mCellHeight);
					if (aHasValue)
					{
						object aValue = ((ArrayList)mData[aDataRow])[aDataColumn];
						aCell.Text = aValue == null ? "" : aValue.ToString();
						aCell.Tag = new Point(aDataColumn, aDataRow);
						aCell.TextChanged += new EventHandler(OnCellTextChanged);
					}
					aCell.ReadOnly = mDataReadOnly || !aHasValue;
					Controls.Add(aCell);
				}
			}
			Size = new Size(aLeft + (int)mColumns * mCellWidth, aTop + (int)mRows * mCellHeight);
			ResumeLayout(false);
		}

		private void AddLabel(string paramText, int paramX, int paramY, int paramWidth, ContentAlignment paramAlignment, Color paramBackColor)
		{
			Label aLabel = new Label();
			aLabel.Text = paramText;
			aLabel.TextAlign = paramAlignment;
			aLabel.BackColor = paramBackColor;
			aLabel.BorderStyle = mCellBorderStyle;
			aLabel.SetBounds(paramX, paramY, paramWidth, mCellHeight);
			Controls.Add(aLabel);
		}

		private void OnCellTextChanged(object sender, EventArgs e)
		{
			Point aIndex = (Point)((TextBox)sender).Tag;
			((ArrayList)mData[aIndex.Y])[aIndex.X] = ((TextBox)sender).Text;
		}
	}
}
