using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Area of an LVGraphicPanel a drawable is drawn in.
	/// </summary>
	public enum Orientation
	{
		Center
	}

	/// <summary>
	/// The mouse was released over the center area.
	/// </summary>
	public delegate void ObjectMouseUp();

	/// <summary>
	/// The mouse moved over the center area with a button down; x and y are relative to that area.
	/// </summary>
	public delegate void ObjectMove(object sender, int x, int y);

	/// <summary>
	/// A button went down over the center area; obj holds the drawables whose last drawn bounds
	/// contain the point.
	/// </summary>
	public delegate void ObjectClick(object sender, int x, int y, LVGraphicDrawable[] obj);

	/// <summary>
	/// Something an LVGraphicPanel draws. Coordinates are those of the area it is drawn in, whose
	/// top left corner is 0,0.
	/// </summary>
	public abstract class LVGraphicDrawable
	{
		protected Rectangle mBounds;

		/// <summary>
		/// Rectangle given to the last Draw.
		/// </summary>
		public Rectangle Bounds
		{
			get { return mBounds; }
		}

		/// <summary>
		/// Keeps the bounds, then draws through OnDraw.
		/// </summary>
		public void Draw(Graphics g, Rectangle bounds)
		{
			mBounds = bounds;
			OnDraw(g, bounds);
		}

		protected abstract void OnDraw(Graphics g, Rectangle bounds);
	}

	/// <summary>
	/// Control drawing a set of drawables in its center area, framed by four border areas
	/// (north, south, east, west) of given widths and colours.
	/// </summary>
	public class LVGraphicPanel : UserControl
	{
		private int mNorthPanelWidth;
		private int mSouthPanelWidth;
		private int mEastPanelWidth;
		private int mWestPanelWidth;
		private Color mNorthPanelcolor = SystemColors.Control;
		private Color mSouthPanelcolor = SystemColors.Control;
		private Color mEastPanelcolor = SystemColors.Control;
		private Color mWestPanelcolor = SystemColors.Control;
		private Color mMainPanelcolor = Color.White;
		private int mScalePanel = 1;
		private bool mScrollablePanel;
		private bool mSelectableCurve;
		private ArrayList mCenterDrawables = new ArrayList();

		public event ObjectMouseUp CenterPanelObjMouseUp;
		public event ObjectMove CenterPanelObjMove;
		public event ObjectClick CenterPanelObjMouseDown;

		public LVGraphicPanel()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		#region Properties
		public int NorthPanelWidth
		{
			get { return mNorthPanelWidth; }
			set { mNorthPanelWidth = value; Invalidate(); }
		}

		public int SouthPanelWidth
		{
			get { return mSouthPanelWidth; }
			set { mSouthPanelWidth = value; Invalidate(); }
		}

		public int EastPanelWidth
		{
			get { return mEastPanelWidth; }
			set { mEastPanelWidth = value; Invalidate(); }
		}

		public int WestPanelWidth
		{
			get { return mWestPanelWidth; }
			set { mWestPanelWidth = value; Invalidate(); }
		}

		public Color NorthPanelcolor
		{
			get { return mNorthPanelcolor; }
			set { mNorthPanelcolor = value; Invalidate(); }
		}

		public Color SouthPanelcolor
		{
			get { return mSouthPanelcolor; }
			set { mSouthPanelcolor = value; Invalidate(); }
		}

		public Color EastPanelcolor
		{
			get { return mEastPanelcolor; }
			set { mEastPanelcolor = value; Invalidate(); }
		}

		public Color WestPanelcolor
		{
			get { return mWestPanelcolor; }
			set { mWestPanelcolor = value; Invalidate(); }
		}

		public Color MainPanelcolor
		{
			get { return mMainPanelcolor; }
			set { mMainPanelcolor = value; Invalidate(); }
		}

		/// <summary>
		/// Scale of the drawing (1 = one pixel a unit).
		/// </summary>
		public int ScalePanel
		{
			get { return mScalePanel; }
			set { mScalePanel = value; Invalidate(); }
		}

		public bool ScrollablePanel
		{
			get { return mScrollablePanel; }
			set { mScrollablePanel = value; }
		}

		public bool SelectableCurve
		{
			get { return mSelectableCurve; }
			set { mSelectableCurve = value; }
		}

		/// <summary>
		/// Center area, in the control's coordinates.
		/// </summary>
		private Rectangle CenterBounds
		{
			get
			{
				return new Rectangle(mWestPanelWidth, mNorthPanelWidth,
					Math.Max(1, ClientSize.Width - mWestPanelWidth - mEastPanelWidth),
					Math.Max(1, ClientSize.Height - mNorthPanelWidth - mSouthPanelWidth));
			}
		}
		#endregion

		#region Methods
		public void AddDrawableToPanel(LVGraphicDrawable drawable, Orientation orientation)
		{
			mCenterDrawables.Add(drawable);
			Invalidate();
		}

		/// <summary>
		/// Draws the center area, at its size on screen, with its top left corner at the origin
		/// of g.
		/// </summary>
		public void Print(Graphics g)
		{
			Rectangle center = CenterBounds;
			DrawCenter(g, new Rectangle(0, 0, center.Width, center.Height));
		}

		private void DrawCenter(Graphics g, Rectangle area)
		{
			using (SolidBrush brush = new SolidBrush(mMainPanelcolor))
				g.FillRectangle(brush, area);
			if (mScalePanel > 1)
				g.ScaleTransform(mScalePanel, mScalePanel);
			foreach (LVGraphicDrawable drawable in mCenterDrawables)
				drawable.Draw(g, new Rectangle(area.X, area.Y, area.Width / mScalePanel, area.Height / mScalePanel));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle center = CenterBounds;
			int width = ClientSize.Width, height = ClientSize.Height;

			using (SolidBrush brush = new SolidBrush(mNorthPanelcolor))
				g.FillRectangle(brush, 0, 0, width, mNorthPanelWidth);
			using (SolidBrush brush = new SolidBrush(mSouthPanelcolor))
				g.FillRectangle(brush, 0, height - mSouthPanelWidth, width, mSouthPanelWidth);
			using (SolidBrush brush = new SolidBrush(mWestPanelcolor))
				g.FillRectangle(brush, 0, mNorthPanelWidth, mWestPanelWidth, center.Height);
			using (SolidBrush brush = new SolidBrush(mEastPanelcolor))
				g.FillRectangle(brush, width - mEastPanelWidth, mNorthPanelWidth, mEastPanelWidth, center.Height);

			System.Drawing.Drawing2D.GraphicsState state = g.Save();
			g.SetClip(center);
			g.TranslateTransform(center.X, center.Y);
			DrawCenter(g, new Rectangle(0, 0, center.Width, center.Height));
			g.Restore(state);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Rectangle center = CenterBounds;
			if (!center.Contains(e.X, e.Y) || CenterPanelObjMouseDown == null)
				return;
			int x = (e.X - center.X) / mScalePanel, y = (e.Y - center.Y) / mScalePanel;
			ArrayList hit = new ArrayList();
			foreach (LVGraphicDrawable drawable in mCenterDrawables)
				if (drawable.Bounds.Contains(x, y))
					hit.Add(drawable);
			CenterPanelObjMouseDown(this, x, y, (LVGraphicDrawable[])hit.ToArray(typeof(LVGraphicDrawable)));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Rectangle center = CenterBounds;
			if (e.Button == MouseButtons.None || !center.Contains(e.X, e.Y) || CenterPanelObjMove == null)
				return;
			CenterPanelObjMove(this, (e.X - center.X) / mScalePanel, (e.Y - center.Y) / mScalePanel);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (CenterPanelObjMouseUp != null)
				CenterPanelObjMouseUp();
		}
		#endregion
	}
}
