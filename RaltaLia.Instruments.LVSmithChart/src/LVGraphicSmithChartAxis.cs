using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVSmithChart
{
	/// <summary>
	/// The Smith chart grid: the unit circle of the reflection coefficient, its real axis, circles
	/// of constant normalised resistance and arcs of constant normalised reactance. It maps the
	/// reflection coefficient plane onto the area it was drawn in.
	/// </summary>
	public class LVGraphicSmithChartAxis : LVGraphicDrawable
	{
		private static readonly float[] mGridValues = new float[] { 0.2f, 0.5f, 1f, 2f, 5f };
		private const int MARGIN = 30;

		public LVGraphicSmithChartAxis()
		{
		}

		/// <summary>
		/// Center of the unit circle in the drawing area.
		/// </summary>
		public PointF Center
		{
			get { return new PointF(mBounds.X + mBounds.Width / 2f, mBounds.Y + mBounds.Height / 2f); }
		}

		/// <summary>
		/// Radius of the unit circle (|Γ| = 1), in the drawing area's units.
		/// </summary>
		public float Radius
		{
			get { return Math.Max(1f, Math.Min(mBounds.Width, mBounds.Height) / 2f - MARGIN); }
		}

		/// <summary>
		/// Point of the drawing area for the reflection coefficient real + j imag.
		/// </summary>
		public PointF ToPoint(double real, double imag)
		{
			PointF c = Center;
			return new PointF((float)(c.X + real * Radius), (float)(c.Y - imag * Radius));
		}

		/// <summary>
		/// Angle in degrees (-180..180) of the reflection coefficient of the normalised impedance
		/// resistance + j reactance.
		/// </summary>
		public float CalculateAngle(float reactance, float resistance)
		{
			double re = resistance * resistance + reactance * reactance - 1;
			double im = 2 * reactance;
			return (float)(Math.Atan2(im, re) * 180 / Math.PI);
		}

		/// <summary>
		/// Angle in degrees (-180..180) of the point p of the drawing area, seen from the center of
		/// the chart.
		/// </summary>
		public float CalculateAngle(Point p)
		{
			PointF c = Center;
			return (float)(Math.Atan2(c.Y - p.Y, p.X - c.X) * 180 / Math.PI);
		}

		protected override void OnDraw(Graphics g, Rectangle bounds)
		{
			PointF c = Center;
			float r = Radius;
			Font font = new Font("Arial", 8);
			GraphicsPath unitCircle = new GraphicsPath();
			unitCircle.AddEllipse(c.X - r, c.Y - r, 2 * r, 2 * r);
			Region previousClip = g.Clip;

			using (Pen gridPen = new Pen(Color.LightSteelBlue))
			{
				g.SetClip(unitCircle, CombineMode.Intersect);
				foreach (float value in mGridValues)
				{
					// Constant resistance: center value/(1+value), radius 1/(1+value)
					float rc = 1f / (1f + value);
					PointF pc = ToPoint(value / (1f + value), 0);
					g.DrawEllipse(gridPen, pc.X - rc * r, pc.Y - rc * r, 2 * rc * r, 2 * rc * r);
					// Constant reactance ±value: center 1 ± j/value, radius 1/value
					float rx = 1f / value;
					PointF px = ToPoint(1, rx);
					g.DrawEllipse(gridPen, px.X - rx * r, px.Y - rx * r, 2 * rx * r, 2 * rx * r);
					px = ToPoint(1, -rx);
					g.DrawEllipse(gridPen, px.X - rx * r, px.Y - rx * r, 2 * rx * r, 2 * rx * r);
				}
				g.Clip = previousClip;
			}
			g.DrawEllipse(Pens.Black, c.X - r, c.Y - r, 2 * r, 2 * r);
			g.DrawLine(Pens.Black, c.X - r, c.Y, c.X + r, c.Y);

			// Resistance values on the real axis, reactance values on the rim
			foreach (float value in mGridValues)
			{
				PointF p = ToPoint((value - 1) / (value + 1), 0);
				g.DrawString(value.ToString(), font, Brushes.Black, p.X + 1, p.Y + 1);
				double angle = Math.Atan2(2 * value, value * value - 1);
				p = ToPoint(1.08 * Math.Cos(angle), 1.08 * Math.Sin(angle));
				g.DrawString(value.ToString(), font, Brushes.Black, p.X - 8, p.Y - 6);
				p = ToPoint(1.08 * Math.Cos(angle), -1.08 * Math.Sin(angle));
				g.DrawString((-value).ToString(), font, Brushes.Black, p.X - 8, p.Y - 6);
			}
			font.Dispose();
			unitCircle.Dispose();
		}
	}
}
