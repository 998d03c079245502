using System;
using System.Drawing;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVSmithChart
{
	/// <summary>
	/// The circle of constant SWR on the Smith chart and the point of the load impedance on it.
	/// </summary>
	public class LVGraphicSWRCurve : LVGraphicDrawable
	{
		private LVGraphicSmithChartAxis mAxis;
		private float mSWR = 1;
		private float mReactance;
		private float mResistance = 1;

		public LVGraphicSWRCurve()
		{
		}

		public LVGraphicSmithChartAxis Axis
		{
			set { mAxis = value; }
		}

		public float SWR
		{
			set { mSWR = value; }
		}

		/// <summary>
		/// Normalised reactance of the load.
		/// </summary>
		public float Reactance
		{
			set { mReactance = value; }
		}

		/// <summary>
		/// Normalised resistance of the load.
		/// </summary>
		public float Resistance
		{
			set { mResistance = value; }
		}

		protected override void OnDraw(Graphics g, Rectangle bounds)
		{
			if (mAxis == null)
				return;
			PointF c = mAxis.Center;
			// |Γ| = (SWR - 1) / (SWR + 1)
			float radius = mAxis.Radius * Math.Min(1f, Math.Max(0f, (mSWR - 1) / (mSWR + 1)));
			using (Pen pen = new Pen(Color.Red, 2))
				g.DrawEllipse(pen, c.X - radius, c.Y - radius, 2 * radius, 2 * radius);

			// Γ = (z - 1) / (z + 1)
			double den = (mResistance + 1) * (mResistance + 1) + mReactance * mReactance;
			if (den == 0 || double.IsNaN(den) || double.IsInfinity(den))
				return;
			PointF p = mAxis.ToPoint((mResistance * mResistance + mReactance * mReactance - 1) / den,
				2 * mReactance / den);
			g.FillEllipse(Brushes.Red, p.X - 4, p.Y - 4, 8, 8);
		}
	}
}
