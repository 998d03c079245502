using System;
using System.Drawing;

namespace RaltaLia.Drawing
{
	/// <summary>
	/// Kind of shape a vector object draws.
	/// </summary>
	public enum LVShape { Line, Rectangle, Ellipse }

	/// <summary>
	/// One object of a vector drawing, in drawing coordinates. A display panel paints it with a
	/// world transform: screen = (drawing - current position) * zoom factor.
	/// </summary>
	public class LVVectorObject
	{
		private int mId;
		private string mName = "";
		private LVShape mShape;
		private RectangleF mRectangleF;
		private Color mColor = Color.Black;
		private Color mFillColor = Color.Empty;
		private float mWidth = 1f;

		public LVVectorObject()
		{
		}

		public LVVectorObject(LVShape paramShape, RectangleF paramBounds)
		{
			mShape = paramShape;
			mRectangleF = paramBounds;
		}

		public int Id
		{
			get { return mId; }
			set { mId = value; }
		}

		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public Color Color
		{
			get { return mColor; }
			set { mColor = value; }
		}

		public Color FillColor
		{
			get { return mFillColor; }
			set { mFillColor = value; }
		}

		public float PenWidth
		{
			get { return mWidth; }
			set { mWidth = value; }
		}

		/// <summary>
		/// Box of the object; for a line, from its first point to its second (width and height may
		/// be negative).
		/// </summary>
		public virtual RectangleF RectangleF
		{
			get { return mRectangleF; }
			set { mRectangleF = value; }
		}

		/// <summary>
		/// Box of the object with positive width and height, in drawing coordinates.
		/// </summary>
		public virtual RectangleF GetBounds(Graphics paramGraphics)
		{
			RectangleF r = mRectangleF;
			return RectangleF.FromLTRB(Math.Min(r.Left, r.Right), Math.Min(r.Top, r.Bottom),
				Math.Max(r.Left, r.Right), Math.Max(r.Top, r.Bottom));
		}

		public virtual void Draw(Graphics paramGraphics)
		{
			RectangleF r = mRectangleF;
			using (Pen aPen = new Pen(mColor, mWidth))
			{
				switch (mShape)
				{
					case LVShape.Line:
						paramGraphics.DrawLine(aPen, r.Left, r.Top, r.Right, r.Bottom);
						break;
					case LVShape.Rectangle:
						if (mFillColor != Color.Empty)
							using (Brush aBrush = new SolidBrush(mFillColor))
								paramGraphics.FillRectangle(aBrush, r);
						paramGraphics.DrawRectangle(aPen, r.X, r.Y, r.Width, r.Height);
						break;
					case LVShape.Ellipse:
						if (mFillColor != Color.Empty)
							using (Brush aBrush = new SolidBrush(mFillColor))
								paramGraphics.FillEllipse(aBrush, r);
						paramGraphics.DrawEllipse(aPen, r);
						break;
				}
			}
		}

		/// <summary>
		/// True when the client point (x, y) of a panel showing the drawing at paramZoomFactor from
		/// (paramCurrentX, paramCurrentY) falls on the object's box (2 pixels of tolerance).
		/// </summary>
		public virtual bool IsPointOver(int x, int y, Rectangle paramClient, float paramZoomFactor,
			float paramCurrentX, float paramCurrentY, Graphics paramGraphics)
		{
			if (paramZoomFactor <= 0f)
				return false;
			RectangleF aBounds = GetBounds(paramGraphics);
			aBounds.Inflate(2f / paramZoomFactor, 2f / paramZoomFactor);
			return aBounds.Contains(x / paramZoomFactor + paramCurrentX, y / paramZoomFactor + paramCurrentY);
		}
	}
}
