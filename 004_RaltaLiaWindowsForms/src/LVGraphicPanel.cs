using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Part of an LVGraphicPanel a drawable is drawn in.
	/// </summary>
	public enum Orientation
	{
		North,
		South,
		East,
		West,
		Center
	}

	public delegate void ObjectMouseUp();
	public delegate void ObjectMove(object sender, int x, int y);
	public delegate void ObjectClick(object sender, int x, int y, LVGraphicDrawable[] obj);

	/// <summary>
	/// Something an LVGraphicPanel draws in one of its parts.
	/// </summary>
	public abstract class LVGraphicDrawable
	{
		/// <summary>
		/// Where the drawable was last drawn, in the panel's coordinates.
		/// </summary>
		protected Rectangle mBounds;

		public void Draw(Graphics paramGraphics, Rectangle paramBounds)
		{
			mBounds = paramBounds;
			OnDraw(paramGraphics);
		}

		protected abstract void OnDraw(Graphics paramGraphics);
	}

	/// <summary>
	/// Drawing surface made of a main (center) part framed by four margins (north, south, east,
	/// west), each with its own width and color. Mouse actions in the center part are reported
	/// with the drawables drawn there.
	/// </summary>
	public class LVGraphicPanel : UserControl
	{
		#region Fields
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
		private Hashtable mDrawables = new Hashtable();
		private bool mMouseDown;
		#endregion

		public event ObjectMouseUp CenterPanelObjMouseUp;
		public event ObjectMove CenterPanelObjMove;
		public event ObjectClick CenterPanelObjMouseDown;

		public LVGraphicPanel()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		#region Properties
		public int NorthPanelWidth { get { return mNorthPanelWidth; } set { mNorthPanelWidth = value; Invalidate(); } }
		public int SouthPanelWidth { get { return mSouthPanelWidth; } set { mSouthPanelWidth = value; Invalidate(); } }
		public int EastPanelWidth { get { return mEastPanelWidth; } set { mEastPanelWidth = value; Invalidate(); } }
		public int WestPanelWidth { get { return mWestPanelWidth; } set { mWestPanelWidth = value; Invalidate(); } }
		public Color NorthPanelcolor { get { return mNorthPanelcolor; } set { mNorthPanelcolor = value; Invalidate(); } }
		public Color SouthPanelcolor { get { return mSouthPanelcolor; } set { mSouthPanelcolor = value; Invalidate(); } }
		public Color EastPanelcolor { get { return mEastPanelcolor; } set { mEastPanelcolor = value; Invalidate(); } }
		public Color WestPanelcolor { get { return mWestPanelcolor; } set { mWestPanelcolor = value; Invalidate(); } }
		public Color MainPanelcolor { get { return mMainPanelcolor; } set { mMainPanelcolor = value; Invalidate(); } }

		/// <summary>
		/// Zoom of the drawing (kept; the panel draws at scale 1).
		/// </summary>
		public int ScalePanel { get { return mScalePanel; } set { mScalePanel = value; } }
		public bool ScrollablePanel { get { return mScrollablePanel; } set { mScrollablePanel = value; } }
		public bool SelectableCurve { get { return mSelectableCurve; } set { mSelectableCurve = value; } }
		#endregion

		/// <summary>
		/// Adds a drawable to a part of the panel; drawables are drawn in the order they were added.
		/// </summary>
		public void AddDrawableToPanel(LVGraphicDrawable paramDrawable, Orientation paramOrientation)
		{
			if (mDrawables[paramOrientation] == null)
				mDrawables[paramOrientation] = new ArrayList();
			((ArrayList)mDrawables[paramOrientation]).Add(paramDrawable);
			Invalidate();
		}

		/// <summary>
		/// Draws the panel on a printer page, at the page's origin.
		/// </summary>
		public void Print(Graphics paramGraphics)
		{
			DrawAll(paramGraphics);
		}

		private Rectangle GetBounds(Orientation paramOrientation)
		{
			int aWidth = ClientSize.Width, aHeight = ClientSize.Height;
			int aMiddleHeight = aHeight - mNorthPanelWidth - mSouthPanelWidth;
			switch (paramOrientation)
			{
				case Orientation.North: return new Rectangle(0, 0, aWidth, mNorthPanelWidth);
				case Orientation.South: return new Rectangle(0, aHeight - mSouthPanelWidth, aWidth, mSouthPanelWidth);
				case Orientation.West: return new Rectangle(0, mNorthPanelWidth, mWestPanelWidth, aMiddleHeight);
				case Orientation.East: return new Rectangle(aWidth - mEastPanelWidth, mNorthPanelWidth, mEastPanelWidth, aMiddleHeight);
				default: return new Rectangle(mWestPanelWidth, mNorthPanelWidth, aWidth - mWestPanelWidth - mEastPanelWidth, aMiddleHeight);
			}
		}

		private Color GetColor(Orientation paramOrientation)
		{
			switch (paramOrientation)
			{
				case Orientation.North: return mNorthPanelcolor;
				case Orientation.South: return mSouthPanelcolor;
				case Orientation.West: return mWestPanelcolor;
				case Orientation.East: return mEastPanelcolor;
				default: return mMainPanelcolor;
			}
		}

		private void DrawAll(Graphics paramGraphics)
		{
			foreach (Orientation aPart in Enum.GetValues(typeof(Orientation)))
			{
				Rectangle aBounds = GetBounds(aPart);
				if (aBounds.Width <= 0 || aBounds.Height <= 0)
					continue;
				using (Brush aBrush = new SolidBrush(GetColor(aPart)))
					paramGraphics.FillRectangle(aBrush, aBounds);
				if (mDrawables[aPart] != null)
					foreach (LVGraphicDrawable aDrawable in (ArrayList)mDrawables[aPart])
						aDrawable.Draw(paramGraphics, aBounds);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			DrawAll(e.Graphics);
			base.OnPaint(e);
		}

		#region Mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!GetBounds(Orientation.Center).Contains(e.Location))
				return;
			mMouseDown = true;
			ArrayList aDrawables = (ArrayList)mDrawables[Orientation.Center];
			if (CenterPanelObjMouseDown != null)
				CenterPanelObjMouseDown(this, e.X, e.Y, aDrawables == null ? new LVGraphicDrawable[0] : (LVGraphicDrawable[])aDrawables.ToArray(typeof(LVGraphicDrawable)));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (mMouseDown && CenterPanelObjMove != null && GetBounds(Orientation.Center).Contains(e.Location))
				CenterPanelObjMove(this, e.X, e.Y);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!mMouseDown)
				return;
			mMouseDown = false;
			if (CenterPanelObjMouseUp != null)
				CenterPanelObjMouseUp();
		}
		#endregion
	}
}
