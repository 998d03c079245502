using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Smith chart grid: the unit circle of the reflection coefficient with its circles of
	/// constant normalized resistance and arcs of constant normalized reactance. It also converts
	/// between chart points, impedances and angles of the reflection coefficient.
	/// </summary>
	public class LVGraphicSmithChartAxis : LVGraphicDrawable
	{
		private static readonly float[] RESISTANCES = { 0.2f, 0.5f, 1f, 2f, 5f };
		private static readonly float[] REACTANCES = { 0.2f, 0.5f, 1f, 2f, 5f };

		/// <summary>
		/// Center of the chart in the panel's coordinates.
		/// </summary>
		public PointF Center
		{
			get { return new PointF(mBounds.Left + mBounds.Width / 2f, mBounds.Top + mBounds.Height / 2f); }
		}

		/// <summary>
		/// Radius of the unit circle in pixels.
		/// </summary>
		public float Radius
		{
			get { return Math.Max(1f, Math.Min(mBounds.Width, mBounds.Height) / 2f - 10f); }
		}

		/// <summary>
		/// Point of the chart for a reflection coefficient (real, imaginary).
		/// </summary>
		public PointF ToPoint(double paramReal, double paramImaginary)
		{
			return new PointF(Center.X + (float)(paramReal * Radius), Center.Y - (float)(paramImaginary * Radius));
		}

		/// <summary>
		/// Angle in degrees (-180..180) of the reflection coefficient of the normalized impedance
		/// paramResistance + j paramReactance.
		/// </summary>
		public float CalculateAngle(float paramReactance, float paramResistance)
		{
			// Gamma = (z - 1) / (z + 1)
			double aRe = paramResistance * paramResistance + paramReactance * paramReactance - 1;
			double aIm = 2 * paramReactance;
			return (float)(Math.Atan2(aIm, aRe) * 180 / Math.PI);
		}

		/// <summary>
		/// Angle in degrees (-180..180) of a point of the chart seen from its center.
		/// </summary>
		public float CalculateAngle(Point paramPoint)
		{
			return (float)(Math.Atan2(Center.Y - paramPoint.Y, paramPoint.X - Center.X) * 180 / Math.PI);
		}

		protected override void OnDraw(Graphics paramGraphics)
		{
			float aR = Radius;
			PointF aC = Center;
			paramGraphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (GraphicsPath aUnit = new GraphicsPath())
			{
				aUnit.AddEllipse(aC.X - aR, aC.Y - aR, 2 * aR, 2 * aR);
				Region aOldClip = paramGraphics.Clip;
				paramGraphics.SetClip(aUnit);
				foreach (float r in RESISTANCES)
				{
					// Circle of center r/(1+r) and radius 1/(1+r).
					float aRadius = aR / (1 + r);
					PointF aCenter = ToPoint(r / (1 + r), 0);
					paramGraphics.DrawEllipse(Pens.Gray, aCenter.X - aRadius, aCenter.Y - aRadius, 2 * aRadius, 2 * aRadius);
				}
				foreach (float x in REACTANCES)
				{
					// Circles of center (1, +-1/x) and radius 1/x.
					float aRadius = aR / x;
					foreach (int aSign in new int[] { 1, -1 })
					{
						PointF aCenter = ToPoint(1, aSign / x);
						paramGraphics.DrawEllipse(Pens.Gray, aCenter.X - aRadius, aCenter.Y - aRadius, 2 * aRadius, 2 * aRadius);
					}
				}
				paramGraphics.Clip = aOldClip;
			}
			paramGraphics.DrawLine(Pens.Black, aC.X - aR, aC.Y, aC.X + aR, aC.Y);
			paramGraphics.DrawEllipse(Pens.Black, aC.X - aR, aC.Y - aR, 2 * aR, 2 * aR);
		}
	}

	/// <summary>
	/// Circle of constant SWR and the point of the measured impedance on a Smith chart.
	/// </summary>
	public class LVGraphicSWRCurve : LVGraphicDrawable
	{
		private LVGraphicSmithChartAxis mAxis;
		private float mSWR = 1;
		private float mReactance;
		private float mResistance = 1;

		public LVGraphicSmithChartAxis Axis { set { mAxis = value; } }
		public float SWR { set { mSWR = value; } }

		/// <summary>
		/// Normalized reactance of the impedance.
		/// </summary>
		public float Reactance { set { mReactance = value; } }

		/// <summary>
		/// Normalized resistance of the impedance.
		/// </summary>
		public float Resistance { set { mResistance = value; } }

		protected override void OnDraw(Graphics paramGraphics)
		{
			if (mAxis == null)
				return;
			PointF aC = mAxis.Center;
			if (mSWR >= 1)
			{
				float aRadius = mAxis.Radius * (mSWR - 1) / (mSWR + 1);
				paramGraphics.DrawEllipse(Pens.Blue, aC.X - aRadius, aC.Y - aRadius, 2 * aRadius, 2 * aRadius);
			}
			// Gamma = (z - 1) / (z + 1) for z = r + jx.
			double aDen = (mResistance + 1) * (mResistance + 1) + mReactance * mReactance;
			if (aDen > 0)
			{
				PointF aPoint = mAxis.ToPoint((mResistance * mResistance + mReactance * mReactance - 1) / aDen, 2 * mReactance / aDen);
				paramGraphics.FillEllipse(Brushes.Red, aPoint.X - 4, aPoint.Y - 4, 8, 8);
			}
		}
	}

	/// <summary>
	/// Radius of a Smith chart drawn at an angle of the reflection coefficient.
	/// </summary>
	public class LVGraphicSmithChartCursor : LVGraphicDrawable
	{
		private LVGraphicSmithChartAxis mAxis;
		private float mAngle;

		public LVGraphicSmithChartAxis Axis { set { mAxis = value; } }

		/// <summary>
		/// Angle in degrees, counter-clockwise from the right end of the real axis.
		/// </summary>
		public float Angle
		{
			get { return mAngle; }
			set { mAngle = value; }
		}

		protected override void OnDraw(Graphics paramGraphics)
		{
			if (mAxis == null)
				return;
			double aRad = mAngle * Math.PI / 180;
			PointF aEnd = mAxis.ToPoint(Math.Cos(aRad), Math.Sin(aRad));
			PointF aC = mAxis.Center;
			using (Pen aPen = new Pen(Color.Green, 2))
				paramGraphics.DrawLine(aPen, aC, aEnd);
		}
	}
}
