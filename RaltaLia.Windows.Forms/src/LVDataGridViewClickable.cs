using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Grid whose mouse input can be switched off, e.g. while records are added to it by a timer.
	/// </summary>
	public class LVDataGridViewClickable : DataGridView
	{
		private bool mIsClickable = true;

		public bool IsClickable
		{
			get { return mIsClickable; }
			set { mIsClickable = value; }
		}

		/// <summary>
		/// True when no cell of the column holds a value.
		/// </summary>
		public bool IsColEmpty(int paramColumn)
		{
			foreach (DataGridViewRow aRow in Rows)
			{
				object aValue = aRow.Cells[paramColumn].Value;
				if (aValue != null && aValue.ToString() != "")
					return false;
			}
			return true;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (mIsClickable)
				base.OnMouseDown(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			if (mIsClickable)
				base.OnMouseDoubleClick(e);
		}
	}
}
