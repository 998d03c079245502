using System;
using System.Drawing;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVSmithChart
{
	/// <summary>
	/// Cursor of the reflection coefficient angle: a line from the center of the Smith chart to
	/// its rim.
	/// </summary>
	public class LVGraphicSmithChartCursor : LVGraphicDrawable
	{
		private LVGraphicSmithChartAxis mAxis;
		private float mAngle;

		public LVGraphicSmithChartCursor()
		{
		}

		public LVGraphicSmithChartAxis Axis
		{
			set { mAxis = value; }
		}

		/// <summary>
		/// Angle in degrees, counter-clockwise from the positive real axis.
		/// </summary>
		public float Angle
		{
			get { return mAngle; }
			set { mAngle = value; }
		}

		protected override void OnDraw(Graphics g, Rectangle bounds)
		{
			if (mAxis == null)
				return;
			double radian = mAngle * Math.PI / 180;
			PointF c = mAxis.Center;
			PointF rim = mAxis.ToPoint(Math.Cos(radian), Math.Sin(radian));
			using (Pen pen = new Pen(Color.Blue, 2))
				g.DrawLine(pen, c, rim);
			using (Font font = new Font("Arial", 8))
				g.DrawString(mAngle.ToString("0.0") + "°", font, Brushes.Blue,
					mAxis.ToPoint(1.1 * Math.Cos(radian), 1.1 * Math.Sin(radian)).X - 12,
					mAxis.ToPoint(1.1 * Math.Cos(radian), 1.1 * Math.Sin(radian)).Y - 6);
		}
	}
}
