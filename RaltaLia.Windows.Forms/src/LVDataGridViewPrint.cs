using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Prints the visible columns of a grid page by page: an optional title, the column headers
	/// and as many rows as the page holds. Call DrawDataGridView from PrintPage until it returns
	/// false; PageNumber = 0 starts again from the first row.
	/// </summary>
	public class LVDataGridViewPrint
	{
		#region Fields
		private DataGridView mGrid;
		private bool mCenterOnPage;
		private bool mWithTitle;
		private string mTitle;
		private Font mTitleFont;
		private Color mTitleColor;
		private bool mWithPaging;
		private int mPageNumber;
		private int mCurrentRow;
		private int mMinimumColumnWidth;
		#endregion

		public LVDataGridViewPrint(DataGridView paramGrid, PrintDocument paramDocument, bool paramCenterOnPage, bool paramWithTitle, string paramTitle, Font paramTitleFont, Color paramTitleColor, bool paramWithPaging)
		{
			mGrid = paramGrid;
			mCenterOnPage = paramCenterOnPage;
			mWithTitle = paramWithTitle;
			mTitle = paramTitle;
			mTitleFont = paramTitleFont;
			mTitleColor = paramTitleColor;
			mWithPaging = paramWithPaging;
		}

		/// <summary>
		/// Number of pages printed so far; 0 starts the printing from the first row.
		/// </summary>
		public int PageNumber
		{
			set
			{
				mPageNumber = value;
				if (value == 0)
					mCurrentRow = 0;
			}
		}

		public int MinimumColumnWidth
		{
			set { mMinimumColumnWidth = value; }
		}

		/// <summary>
		/// Draws the next page; returns true when rows are left for another page.
		/// </summary>
		public bool DrawDataGridView(Graphics paramGraphics)
		{
			// The grid fills the area its caller clipped the page to.
			RectangleF aBounds = paramGraphics.ClipBounds;
			Font aFont = mGrid.Font;
			float aRowHeight = aFont.GetHeight(paramGraphics) + 6;
			mPageNumber++;

			float aWidth = 0;
			foreach (DataGridViewColumn aColumn in mGrid.Columns)
				if (aColumn.Visible)
					aWidth += Math.Max(aColumn.Width, mMinimumColumnWidth);
			float aLeft = mCenterOnPage ? aBounds.Left + Math.Max(0, (aBounds.Width - aWidth) / 2) : aBounds.Left;
			float aY = aBounds.Top;

			if (mWithTitle && mPageNumber == 1)
			{
				using (Brush aBrush = new SolidBrush(mTitleColor))
					paramGraphics.DrawString(mTitle, mTitleFont, aBrush, aLeft, aY);
				aY += mTitleFont.GetHeight(paramGraphics) + 6;
			}

			aY = DrawRow(paramGraphics, -1, aLeft, aY, aRowHeight, aFont);
			while (mCurrentRow < mGrid.Rows.Count && aY + aRowHeight <= aBounds.Bottom - (mWithPaging ? aRowHeight : 0))
			{
				if (!mGrid.Rows[mCurrentRow].IsNewRow)
					aY = DrawRow(paramGraphics, mCurrentRow, aLeft, aY, aRowHeight, aFont);
				mCurrentRow++;
			}

			if (mWithPaging)
				paramGraphics.DrawString(mPageNumber.ToString(), aFont, Brushes.Black, aBounds.Left + aBounds.Width / 2, aBounds.Bottom - aRowHeight);

			if (mCurrentRow < mGrid.Rows.Count)
				return true;
			mCurrentRow = 0;
			mPageNumber = 0;
			return false;
		}

		/// <summary>
		/// Draws the headers (paramRow -1) or one row of cells, and returns the next row's top.
		/// </summary>
		private float DrawRow(Graphics paramGraphics, int paramRow, float paramLeft, float paramTop, float paramHeight, Font paramFont)
		{
			float aX = paramLeft;
			foreach (DataGridViewColumn aColumn in mGrid.Columns)
			{
				if (!aColumn.Visible)
					continue;
				float aWidth = Math.Max(aColumn.Width, mMinimumColumnWidth);
				RectangleF aCell = new RectangleF(aX, paramTop, aWidth, paramHeight);
				object aValue = paramRow < 0 ? aColumn.HeaderText : mGrid.Rows[paramRow].Cells[aColumn.Index].FormattedValue;
				if (paramRow < 0)
					paramGraphics.FillRectangle(Brushes.LightGray, aCell);
				paramGraphics.DrawRectangle(Pens.Black, aCell.X, aCell.Y, aCell.Width, aCell.Height);
				paramGraphics.DrawString(aValue == null ? "" : aValue.ToString(), paramFont, Brushes.Black, new RectangleF(aCell.X + 2, aCell.Y + 3, aCell.Width - 4, aCell.Height - 3));
				aX += aWidth;
			}
			return paramTop + paramHeight;
		}
	}
}
