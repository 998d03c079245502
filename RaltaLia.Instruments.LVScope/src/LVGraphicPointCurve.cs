using System;
using System.Collections.Generic;
using System.Drawing;

using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVScope
{
	/// <summary>
	/// One trace of the display: its samples in volts, drawn against the vertical axis at the
	/// channel's volts per division and zero position.
	/// </summary>
	public class LVGraphicPointCurve : LVGraphicDrawable
	{
		private List<float> mData = new List<float>();
		private LVGraphicScopeAxis mAxis;
		private float mVoltsPerDiv = 1f;
		private float mPosition = 0.5f;
		private Color mColor;

		public LVGraphicPointCurve(LVGraphicScopeAxis axis, Color color)
		{
			mAxis = axis;
			mColor = color;
		}

		/// <summary>Samples in volts, first sample at the left edge.</summary>
		public List<float> Data
		{
			get { return mData; }
		}

		public float VoltsPerDiv
		{
			get { return mVoltsPerDiv; }
			set { mVoltsPerDiv = value; }
		}

		/// <summary>Fraction of the screen below the trace's zero.</summary>
		public float Position
		{
			get { return mPosition; }
			set { mPosition = value; }
		}

		public Color Color
		{
			get { return mColor; }
			set { mColor = value; }
		}

		/// <summary>
		/// Value in volts of sample index.
		/// </summary>
		public float GetYAtXPosition(int index)
		{
			return mData[index];
		}

		/// <summary>
		/// Vertical position in divisions of a value in volts.
		/// </summary>
		public float ToDivisions(float volts)
		{
			return volts / mVoltsPerDiv + mAxis.Min + mPosition * (mAxis.Max - mAxis.Min);
		}

		protected override void OnDraw(Graphics g, Rectangle bounds)
		{
			if (mData.Count < 2)
				return;
			PointF[] points = new PointF[mData.Count];
			float span = mAxis.Max - mAxis.Min;
			for (int i = 0; i < mData.Count; i++)
			{
				// Clipped one division beyond the screen, so that a trace off screen stays a line.
				float div = Math.Max(mAxis.Min - 1, Math.Min(mAxis.Max + 1, ToDivisions(mData[i])));
				points[i] = new PointF(bounds.X + i * (bounds.Width - 1) / (float)(mData.Count - 1),
					bounds.Y + (mAxis.Max - div) / span * (bounds.Height - 1));
			}
			using (Pen pen = new Pen(mColor, 1.5f))
				g.DrawLines(pen, points);
		}
	}

	/// <summary>
	/// One axis of the graticule: its span in divisions, drawn as one line per division.
	/// </summary>
	public class LVGraphicScopeAxis : LVGraphicDrawable
	{
		private float mMin;
		private float mMax;
		private bool mVertical;
		private Color mColor = Color.DarkGray;

		public LVGraphicScopeAxis(float min, float max, bool vertical)
		{
			mMin = min;
			mMax = max;
			mVertical = vertical;
		}

		public float Min
		{
			get { return mMin; }
			set { mMin = value; }
		}

		public float Max
		{
			get { return mMax; }
			set { mMax = value; }
		}

		public Color Color
		{
			get { return mColor; }
			set { mColor = value; }
		}

		protected override void OnDraw(Graphics g, Rectangle bounds)
		{
			int nbDiv = (int)Math.Round(mMax - mMin);
			using (Pen pen = new Pen(mColor))
			using (Pen axisPen = new Pen(mColor, 2f))
			{
				for (int i = 0; i <= nbDiv; i++)
				{
					// The middle line is the axis itself.
					Pen p = (i * 2 == nbDiv) ? axisPen : pen;
					if (mVertical)
					{
						float y = bounds.Y + i * (bounds.Height - 1) / (float)nbDiv;
						g.DrawLine(p, bounds.X, y, bounds.Right - 1, y);
					}
					else
					{
						float x = bounds.X + i * (bounds.Width - 1) / (float)nbDiv;
						g.DrawLine(p, x, bounds.Y, x, bounds.Bottom - 1);
					}
				}
			}
		}
	}
}
