using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace RaltaLia.Instruments.LVDataTable
{
	/// <summary>
	/// The table written as text for other programs: one line per row of Data (labels, modes,
	/// units, then the table's rows up to the last one holding a value), cells separated by tabs,
	/// an empty cell for null.
	/// </summary>
	public class LVDataTableExportFile
	{
		private ArrayList mData = new ArrayList();

		public LVDataTableExportFile()
		{
		}

		/// <summary>
		/// Rows (ArrayList of cell strings or null): labels, modes, units, then the table's rows.
		/// </summary>
		public ArrayList Data
		{
			set { mData = value; }
		}

		/// <summary>
		/// Asks where to write the text file and writes it.
		/// </summary>
		public void Export()
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "Text Files(*.txt)|*.txt|All Files(*.*)|*.*";
			dialog.DefaultExt = "txt";
			if (dialog.ShowDialog() == DialogResult.OK)
				Export(dialog.FileName);
			dialog.Dispose();
		}

		/// <summary>
		/// Writes the text file fileName.
		/// </summary>
		public void Export(string fileName)
		{
			// The three heading rows are always written; table rows after the last value are not.
			int lastRow = Math.Min(mData.Count, 3) - 1;
			for (int i = 3; i < mData.Count; i++)
				foreach (object cell in (ArrayList)mData[i])
					if (cell != null && cell.ToString() != "")
						lastRow = i;

			using (StreamWriter writer = new StreamWriter(fileName))
			{
				for (int i = 0; i <= lastRow; i++)
				{
					StringBuilder line = new StringBuilder();
					ArrayList row = (ArrayList)mData[i];
					for (int j = 0; j < row.Count; j++)
					{
						if (j > 0)
							line.Append('\t');
						if (row[j] != null)
							line.Append(row[j].ToString());
					}
					writer.WriteLine(line.ToString());
				}
			}
		}
	}
}
