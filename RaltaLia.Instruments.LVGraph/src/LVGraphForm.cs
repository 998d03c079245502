/*
 * Draws a line chart of columns of cells in OnPaint. SetGraphSetting and SetGraphData replace the
 * labels, units and data lists, and each calls Invalidate to repaint. All columns share one
 * vertical scale, taken from the lowest and highest numeric cell in any column. The horizontal
 * scale spans the longest column. A cell that holds no number breaks its curve.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVGraph
{
	/// <summary>
	/// Window of the graph: each column it is sent is a curve of its values against the row
	/// number, named in the legend by its label and unit.
	/// </summary>
	public class LVGraphForm : LVForm, ITranslatableContainer
	{
		/// <summary>
		/// Curves take their colour by column index, modulo the eight colours, so the ninth column
		/// is blue again.
		/// </summary>
		private static readonly Color[] Colors = { Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown, Color.Teal, Color.Magenta };
		private IContainer components;
		private LVLanguagePropertyProvider languageProvider;
		/// <summary>
		/// These three lists run in parallel by column index; they start empty so that a paint
		/// before any data draws bare axes.
		/// </summary>
		private ArrayList mLabels = new ArrayList();
		private ArrayList mUnits = new ArrayList();
		private ArrayList mData = new ArrayList();

		public LVGraphForm(IntPtr hParent)
		{
			components = new Container();
			languageProvider = new LVLanguagePropertyProvider(components);
			Text = "Graph";
			languageProvider.SetTranslationID(this, "LKEY_1");
			ClientSize = new Size(640, 420);
			DoubleBuffered = true;
			ResizeRedraw = true;
			BackColor = Color.White;
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
			OnTranslate(this, EventArgs.Empty);
			// Reading Handle creates the window, and setting GWW_HWNDPARENT makes hParent its
			// owner.
			RaltaLia.Win32.SetWindowLong(Handle, RaltaLia.Win32.GWW_HWNDPARENT, hParent);
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Labels and units of the columns.
		/// </summary>
		public void SetGraphSetting(ArrayList labels, ArrayList units)
		{
			mLabels = labels;
			mUnits = units;
			Invalidate();
		}

		/// <summary>
		/// Values of the columns, one list per column.
		/// </summary>
		public void SetGraphData(ArrayList data)
		{
			mData = data;
			Invalidate();
		}

		/// <summary>
		/// The value of a cell (a number, or its text in the current or the invariant culture);
		/// NaN for a cell that holds no number.
		/// </summary>
		public static double ToValue(object cell)
		{
			double value;
			if (cell == null)
				return double.NaN;
			if (!(cell is string))
				return Convert.ToDouble(cell, CultureInfo.InvariantCulture);
			// The current culture is tried first and the invariant culture second; under a
			// comma-decimal culture, for example, "2.5" fails the first parse and yields 2.5 from
			// the second, while "abc" yields NaN.
			if (double.TryParse((string)cell, NumberStyles.Float, CultureInfo.CurrentCulture, out value)
				|| double.TryParse((string)cell, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				return value;
			return double.NaN;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			// The margins leave 60 px on the left for the value labels, 170 px on the right for
			// the legend, and 20 px at the top and 40 px at the bottom; neither side shrinks below
			// 10 px.
			Rectangle plot = new Rectangle(60, 20, Math.Max(10, ClientSize.Width - 230), Math.Max(10, ClientSize.Height - 60));

			double min = double.MaxValue, max = double.MinValue;
			// count starts at 1 so that the row labels still run from 1 when there is no data.
			int count = 1;
			foreach (ArrayList column in mData)
			{
				count = Math.Max(count, column.Count);
				foreach (object cell in column)
				{
					double value = ToValue(cell);
					if (!double.IsNaN(value))
					{
						min = Math.Min(min, value);
						max = Math.Max(max, value);
					}
				}
			}
			// With no numeric cell at all, min stays above max, and the scale falls back to 0 to
			// 1.
			if (min > max)
			{
				min = 0;
				max = 1;
			}
			// This widens a flat range and avoids division by zero; if every value is 3, the scale
			// becomes 2 to 4.
			if (min == max)
			{
				min -= 1;
				max += 1;
			}

			// Axes, with five steps on each.
			g.DrawRectangle(Pens.Black, plot);
			for (int i = 0; i <= 5; i++)
			{
				int y = plot.Bottom - i * plot.Height / 5;
				g.DrawLine(Pens.LightGray, plot.Left + 1, y, plot.Right - 1, y);
				string text = (min + i * (max - min) / 5).ToString("G4");
				g.DrawString(text, Font, Brushes.Black, plot.Left - g.MeasureString(text, Font).Width - 2, y - Font.Height / 2);
				int x = plot.Left + i * plot.Width / 5;
				// The labels are row numbers counted from 1; with count 11 they read 1, 3, 5, 7,
				// 9, 11.
				text = (1 + i * (count - 1) / 5.0).ToString("G4");
				g.DrawString(text, Font, Brushes.Black, x - g.MeasureString(text, Font).Width / 2, plot.Bottom + 3);
			}
			string rowText = LVLanguage.GetText("LKEY_2", Assembly.GetExecutingAssembly());
			g.DrawString(rowText, Font, Brushes.Black, plot.Left + plot.Width / 2 - g.MeasureString(rowText, Font).Width / 2, plot.Bottom + 3 + Font.Height);

			for (int c = 0; c < mData.Count; c++)
			{
				ArrayList column = (ArrayList)mData[c];
				Pen pen = new Pen(Colors[c % Colors.Length], 2);
				PointF previous = PointF.Empty;
				bool hasPrevious = false;
				for (int r = 0; r < column.Count; r++)
				{
					double value = ToValue(column[r]);
					if (double.IsNaN(value))
					{
						// Clearing hasPrevious stops the next numeric point from joining back
						// across the gap.
						hasPrevious = false;
						continue;
					}
					// Row r, counted from 0, sits at r/(count-1) of the width; a single row is
					// centred.
					PointF point = new PointF(plot.Left + (count > 1 ? r * plot.Width / (float)(count - 1) : plot.Width / 2f),
						(float)(plot.Bottom - (value - min) * plot.Height / (max - min)));
					if (hasPrevious)
						g.DrawLine(pen, previous, point);
					// Every numeric point gets a dot, so an isolated value between two gaps still
					// shows.
					g.FillEllipse(new SolidBrush(pen.Color), point.X - 2, point.Y - 2, 4, 4);
					previous = point;
					hasPrevious = true;
				}
				// The legend reads "label (unit)"; the brackets are left out when the unit is
				// empty, and a missing label or unit gives empty text.
				string legend = (c < mLabels.Count ? mLabels[c].ToString() : "") + (c < mUnits.Count && mUnits[c].ToString() != "" ? " (" + mUnits[c] + ")" : "");
				// Legend entries are stacked 18 px apart, one per column.
				g.DrawLine(pen, plot.Right + 10, plot.Top + 8 + c * 18, plot.Right + 30, plot.Top + 8 + c * 18);
				g.DrawString(legend, Font, Brushes.Black, plot.Right + 34, plot.Top + 1 + c * 18);
				pen.Dispose();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
