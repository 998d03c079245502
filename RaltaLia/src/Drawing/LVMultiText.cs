/*
 * Draws a text object either at a point or wrapped in its rectangle. Setting RectangleF selects
 * rectangle mode and setting Location selects point mode, so the one set last decides how Draw and
 * GetBounds place the text.
 */
using System.Drawing;

namespace RaltaLia.Drawing
{
	/// <summary>
	/// Text of a vector drawing: written at a point, or wrapped in a rectangle (IsRectangleF).
	/// When DoTranslation is set, the document replaces Text with the text of TranslationId.
	/// </summary>
	public class LVMultiText : LVVectorObject
	{
		private string mText = "";
		private string mTranslationId = "";
		private bool mDoTranslation;
		private bool mIsRectangleF;
		private PointF mPointF;
		private float mFontSize = 10f;

		public string Text
		{
			get { return mText; }
			set { mText = value; }
		}

		public string TranslationId
		{
			get { return mTranslationId; }
			set { mTranslationId = value; }
		}

		public bool DoTranslation
		{
			get { return mDoTranslation; }
			set { mDoTranslation = value; }
		}

		public bool IsRectangleF
		{
			get { return mIsRectangleF; }
		}

		public float FontSize
		{
			get { return mFontSize; }
			set { mFontSize = value; }
		}

		public override RectangleF RectangleF
		{
			get { return base.RectangleF; }
			set
			{
				base.RectangleF = value;
				mIsRectangleF = true;
			}
		}

		public PointF PointF
		{
			get { return mPointF; }
		}

		public PointF Location
		{
			set
			{
				mPointF = value;
				mIsRectangleF = false;
			}
		}

		public override RectangleF GetBounds(Graphics paramGraphics)
		{
			if (mIsRectangleF)
				return base.GetBounds(paramGraphics);
			// Without a Graphics the size is only estimated: 10 characters at size 10 give 60 by
			// 15.
			SizeF aSize = new SizeF(mText.Length * mFontSize * 0.6f, mFontSize * 1.5f);
			// A Graphics replaces the estimate with the measured size, in the same sans-serif font
			// that Draw uses.
			if (paramGraphics != null)
				using (Font aFont = new Font(FontFamily.GenericSansSerif, mFontSize))
					aSize = paramGraphics.MeasureString(mText, aFont);
			return new RectangleF(mPointF, aSize);
		}

		public override void Draw(Graphics paramGraphics)
		{
			// A new font and brush are made on each call and disposed at its end; the brush takes
			// the object's Color.
			using (Font aFont = new Font(FontFamily.GenericSansSerif, mFontSize))
			using (Brush aBrush = new SolidBrush(Color))
			{
				if (mIsRectangleF)
					paramGraphics.DrawString(mText, aFont, aBrush, base.RectangleF);
				else
					paramGraphics.DrawString(mText, aFont, aBrush, mPointF);
			}
		}
	}
}
