/*
 * Shows a drawing's layers at a zoom factor and position held by the base panel, where a screen
 * point equals (drawing point minus CurrentX/CurrentY) times ZoomFactor. The mouse changes that
 * view according to Mode. Each zoom, pan or zoom window first pushes the current view onto a
 * stack, and PreviousView pops it. A probe taken with DragProbe follows the cursor until the next
 * click, which docks it on the test point under the cursor or lets it go. Docked probes are kept
 * in a table keyed by probe index and are drawn in screen pixels over the drawing. The Debug
 * variant adds a red box around each object.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using RaltaLia.Drawing;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Display panel of a drawing document: paints the layers at the current zoom and position and
	/// lets the user pan, zoom (left click in, right click out), zoom on a window and go back to
	/// previous views. A probe taken with DragProbe is docked on the test point clicked (an object
	/// whose name starts with "TP"); clicking a docked probe releases it.
	/// </summary>
	public class LVInteractiveDisplayPanel : LV2DDisplayPanelBase
	{
		public enum MouseMode { Pan, Zoom, ZoomWindow, Select }

		/// <summary>
		/// Image of a probe and the instrument it belongs to.
		/// </summary>
		public class LVProbeImage
		{
			private Bitmap mImage;
			private LVInstruments mInstrument;

			public LVProbeImage(Bitmap image, LVInstruments instrument)
			{
				mImage = image;
				mInstrument = instrument;
			}

			public Bitmap Image
			{
				get{return mImage;}
			}

			public LVInstruments Instrument
			{
				get{return mInstrument;}
			}
		}

		private const int PROBE_SIZE = 24;
		private MouseMode mMode = MouseMode.Select;
		/// <summary>
		/// Each entry is a float[3] {zoom, X, Y}, and the most recently saved view is restored
		/// first.
		/// </summary>
		private Stack mPreviousViews = new Stack();
		private bool mMouseDown;
		private Point mDownPoint;
		private Point mMousePoint;
		private LVProbeImage[] mProbeImages = new LVProbeImage[0];
		/// <summary>
		/// Index into mProbeImages of the probe following the cursor, or -1 when no probe is held.
		/// </summary>
		private int mDraggedProbe = -1;
		/// <summary>
		/// Maps a probe index (boxed int) to the LVVectorObject it is docked on; docking the same
		/// probe again moves it.
		/// </summary>
		private Hashtable mDockedProbes = new Hashtable();

		public event EventHandler PreviousViewsEmpty;
		public event EventHandler PreviousViewsNotEmpty;
		public event ViewModeChangedEventHandler ViewModeChanged;
		public event EventHandler DockedProbe;
		public event EventHandler UnDockedProbe;

		public LVInteractiveDisplayPanel()
		{
			DoubleBuffered = true;
			ResizeRedraw = true;
		}

		#region Properties
		public MouseMode Mode
		{
			get{return mMode;}
			// ViewModeChanged is raised on every set, even when the mode does not change.
			set
			{
				mMode = value;
				if(ViewModeChanged != null)
					ViewModeChanged(this, value);
			}
		}

		public float ZoomFactor
		{
			get{return mZoomFactor;}
		}

		public float CurrentX
		{
			get{return mCurrentX;}
		}

		public float CurrentY
		{
			get{return mCurrentY;}
		}
		#endregion

		#region Views
		public void FitToWindow()
		{
			FitTo(GetDrawingBounds());
		}

		/// <summary>
		/// Fits the given object (an LVVectorObject or the name of one) to the panel; anything else
		/// fits the whole drawing.
		/// </summary>
		public void FitToWindow(object paramObject)
		{
			LVVectorObject aObject = paramObject as LVVectorObject;
			if(aObject == null && paramObject is string)
				aObject = GetObject((string)paramObject);
			if(aObject == null)
				FitToWindow();
			else
				FitTo(aObject.GetBounds(mGraphicContext));
		}

		public void FitToWindowSaveView()
		{
			SaveView();
			FitToWindow();
		}

		public void PreviousView()
		{
			if(mPreviousViews.Count == 0)
				return;
			float[] aView = (float[])mPreviousViews.Pop();
			mZoomFactor = aView[0];
			mCurrentX = aView[1];
			mCurrentY = aView[2];
			// PreviousViewsEmpty and PreviousViewsNotEmpty fire only when the stack switches
			// between empty and non-empty, not on every pop or push.
			if(mPreviousViews.Count == 0 && PreviousViewsEmpty != null)
				PreviousViewsEmpty(this, EventArgs.Empty);
			Invalidate();
		}

		protected void SaveView()
		{
			mPreviousViews.Push(new float[]{mZoomFactor, mCurrentX, mCurrentY});
			if(mPreviousViews.Count == 1 && PreviousViewsNotEmpty != null)
				PreviousViewsNotEmpty(this, EventArgs.Empty);
		}

		protected RectangleF GetDrawingBounds()
		{
			RectangleF aBounds = RectangleF.Empty;
			// The first box replaces Empty because a union with an empty rectangle would stretch
			// the bounds to take in (0,0); with no objects the result stays Empty and FitTo
			// ignores it.
			for(int i = 0; GetLayer(i) != null; i++)
				foreach(LVVectorObject aObject in GetLayer(i))
					aBounds = aBounds.IsEmpty ? aObject.GetBounds(mGraphicContext) : RectangleF.Union(aBounds, aObject.GetBounds(mGraphicContext));
			return aBounds;
		}

		protected void FitTo(RectangleF paramBounds)
		{
			// A zero size would make the zoom zero or infinite, so the view is left as it is.
			if(paramBounds.Width <= 0 || paramBounds.Height <= 0 || ClientSize.Width <= 0 || ClientSize.Height <= 0)
				return;
			// The smaller ratio makes the whole box fit, and the spare room on the other axis is
			// split evenly. Example: panel 400x200, bounds (0,0,100,100) give zoom = min(4, 2) =
			// 2, so 200x100 drawing units are visible and CurrentX = 0 - (200-100)/2 = -50,
			// CurrentY = 0.
			mZoomFactor = Math.Min(ClientSize.Width / paramBounds.Width, ClientSize.Height / paramBounds.Height);
			mCurrentX = paramBounds.X - (ClientSize.Width / mZoomFactor - paramBounds.Width) / 2;
			mCurrentY = paramBounds.Y - (ClientSize.Height / mZoomFactor - paramBounds.Height) / 2;
			Invalidate();
		}

		private PointF ToDrawing(Point paramPoint)
		{
			return new PointF(paramPoint.X / mZoomFactor + mCurrentX, paramPoint.Y / mZoomFactor + mCurrentY);
		}

		protected Point ToScreen(PointF paramPoint)
		{
			return new Point((int)((paramPoint.X - mCurrentX) * mZoomFactor), (int)((paramPoint.Y - mCurrentY) * mZoomFactor));
		}
		#endregion

		#region Probes
		public void SetProbeImages(LVProbeImage[] probes)
		{
			mProbeImages = probes;
		}

		/// <summary>
		/// Takes probe number paramIndex: the next click on a test point docks it there.
		/// </summary>
		public void DragProbe(int paramIndex)
		{
			mDraggedProbe = paramIndex;
			Cursor = Cursors.Hand;
		}

		private Rectangle GetProbeRectangle(LVVectorObject paramTestPoint)
		{
			RectangleF aBounds = paramTestPoint.GetBounds(mGraphicContext);
			// The probe is centred horizontally on the test point's centre with its bottom edge
			// there, and it keeps PROBE_SIZE pixels at any zoom.
			Point aCenter = ToScreen(new PointF(aBounds.X + aBounds.Width / 2, aBounds.Y + aBounds.Height / 2));
			return new Rectangle(aCenter.X - PROBE_SIZE / 2, aCenter.Y - PROBE_SIZE, PROBE_SIZE, PROBE_SIZE);
		}

		private LVVectorObject GetTestPointAt(Point paramPoint)
		{
			// Returns the first test point in layer order under the given screen point.
			for(int i = 0; GetLayer(i) != null; i++)
				foreach(LVVectorObject aObject in GetLayer(i))
					if(aObject.Name.StartsWith("TP") && aObject.IsPointOver(paramPoint.X, paramPoint.Y,
						ClientRectangle, mZoomFactor, mCurrentX, mCurrentY, mGraphicContext))
						return aObject;
			return null;
		}
		#endregion

		#region Painting
		/// <summary>
		/// Image of the panel as it is shown now.
		/// </summary>
		public Bitmap Print()
		{
			// A Bitmap needs a positive size, hence at least 1x1. Only PaintDrawing runs, so the
			// zoom window outline and a dragged probe are left out.
			Bitmap aBitmap = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
			using(Graphics aGraphics = Graphics.FromImage(aBitmap))
				PaintDrawing(aGraphics);
			return aBitmap;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// Kept for the panel's lifetime so that object bounds can be measured outside paint
			// events, for fitting, hit testing and probe placement.
			if(mGraphicContext == null)
				mGraphicContext = CreateGraphics();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			PaintDrawing(e.Graphics);
			if(mMouseDown && mMode == MouseMode.ZoomWindow)
				using(Pen aPen = new Pen(Color.Gray))
				{
					aPen.DashStyle = DashStyle.Dash;
					e.Graphics.DrawRectangle(aPen, GetWindow());
				}
			// The held probe is drawn with its bottom-left corner at the cursor.
			if(mDraggedProbe >= 0 && mDraggedProbe < mProbeImages.Length)
				e.Graphics.DrawImage(mProbeImages[mDraggedProbe].Image, mMousePoint.X, mMousePoint.Y - PROBE_SIZE, PROBE_SIZE, PROBE_SIZE);
		}

		protected void PaintDrawing(Graphics paramGraphics)
		{
			paramGraphics.Clear(BackColor);
			paramGraphics.SmoothingMode = mAntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.None;
			// The view transform applies only to the layers; restoring it first keeps the docked
			// probes in screen pixels. TranslateTransform is prepended to the scale, so a drawing
			// point p becomes (p - Current) * zoom, which matches ToScreen.
			GraphicsState aState = paramGraphics.Save();
			paramGraphics.ScaleTransform(mZoomFactor, mZoomFactor);
			paramGraphics.TranslateTransform(-mCurrentX, -mCurrentY);
			for(int i = 0; GetLayer(i) != null; i++)
				GetLayer(i).Draw(paramGraphics);
			paramGraphics.Restore(aState);
			foreach(DictionaryEntry aEntry in mDockedProbes)
			{
				int aProbe = (int)aEntry.Key;
				// Keys beyond the current image array, which can exist after a shorter
				// SetProbeImages, are skipped.
				if(aProbe < mProbeImages.Length)
					paramGraphics.DrawImage(mProbeImages[aProbe].Image, GetProbeRectangle((LVVectorObject)aEntry.Value));
			}
		}

		private Rectangle GetWindow()
		{
			return Rectangle.FromLTRB(Math.Min(mDownPoint.X, mMousePoint.X), Math.Min(mDownPoint.Y, mMousePoint.Y),
				Math.Max(mDownPoint.X, mMousePoint.X), Math.Max(mDownPoint.Y, mMousePoint.Y));
		}
		#endregion

		#region Mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			mDownPoint = mMousePoint = e.Location;
			// A held probe takes the click first, then a docked probe under the cursor, then the
			// mode.
			if(mDraggedProbe >= 0)
			{
				LVVectorObject aTestPoint = GetTestPointAt(e.Location);
				if(aTestPoint != null && mDraggedProbe < mProbeImages.Length)
				{
					mDockedProbes[mDraggedProbe] = aTestPoint;
					if(DockedProbe != null)
						DockedProbe(this, new LVProbeEventArgs(mDraggedProbe, aTestPoint.Id, mProbeImages[mDraggedProbe].Instrument));
				}
				// The probe is released even when the click misses a test point, and then nothing
				// is docked.
				mDraggedProbe = -1;
				Cursor = Cursors.Default;
				Invalidate();
				return;
			}
			foreach(DictionaryEntry aEntry in mDockedProbes)
				if(GetProbeRectangle((LVVectorObject)aEntry.Value).Contains(e.Location))
				{
					int aProbe = (int)aEntry.Key;
					LVVectorObject aTestPoint = (LVVectorObject)aEntry.Value;
					// Returning right after Remove also leaves the foreach, whose Hashtable
					// enumerator cannot continue once the table has changed.
					mDockedProbes.Remove(aProbe);
					if(UnDockedProbe != null)
						UnDockedProbe(this, new LVProbeEventArgs(aProbe, aTestPoint.Id, mProbeImages[aProbe].Instrument));
					Invalidate();
					return;
				}
			if(mMode == MouseMode.Zoom)
			{
				// The drawing point under the cursor stays under it. Example: zoom 1, CurrentX 0,
				// click at x = 100 gives drawing x 100, then zoom 2 and CurrentX = 100 - 100/2 =
				// 50, and ToScreen returns (100-50)*2 = 100. A right click halves the zoom
				// instead.
				PointF aCenter = ToDrawing(e.Location);
				SaveView();
				mZoomFactor = e.Button == MouseButtons.Right ? mZoomFactor / 2 : mZoomFactor * 2;
				mCurrentX = aCenter.X - e.X / mZoomFactor;
				mCurrentY = aCenter.Y - e.Y / mZoomFactor;
				Invalidate();
				return;
			}
			// Saving on the press lets a single PreviousView undo a whole drag.
			if(mMode == MouseMode.Pan)
				SaveView();
			mMouseDown = e.Button == MouseButtons.Left;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(mMouseDown && mMode == MouseMode.Pan)
			{
				// Moving the mouse dx pixels shifts the view dx/zoom drawing units the opposite
				// way, so the drawing follows the cursor.
				mCurrentX -= (e.X - mMousePoint.X) / mZoomFactor;
				mCurrentY -= (e.Y - mMousePoint.Y) / mZoomFactor;
			}
			mMousePoint = e.Location;
			if(mMouseDown || mDraggedProbe >= 0)
				Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if(mMouseDown && mMode == MouseMode.ZoomWindow)
			{
				Rectangle aWindow = GetWindow();
				// A window of 4 pixels or less on a side, such as a plain click, changes nothing.
				if(aWindow.Width > 4 && aWindow.Height > 4)
				{
					SaveView();
					PointF aTopLeft = ToDrawing(aWindow.Location);
					// The window is converted with the zoom in force before FitTo centres it, and
					// FitTo may show extra on one axis to keep its proportions.
					FitTo(new RectangleF(aTopLeft.X, aTopLeft.Y, aWindow.Width / mZoomFactor, aWindow.Height / mZoomFactor));
				}
			}
			mMouseDown = false;
			Invalidate();
		}
		#endregion
	}
}

namespace RaltaLia.Windows.GuiComponents.Debug
{
	/// <summary>
	/// Display panel for checking a drawing: it also outlines the box of every object.
	/// </summary>
	public class LVInteractiveDisplayPanel : RaltaLia.Windows.GuiComponents.LVInteractiveDisplayPanel
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			for(int i = 0; GetLayer(i) != null; i++)
				foreach(LVVectorObject aObject in GetLayer(i))
				{
					// Measured with the paint Graphics rather than the stored context, then mapped
					// to screen one corner at a time.
					RectangleF aBounds = aObject.GetBounds(e.Graphics);
					Point aTopLeft = ToScreen(aBounds.Location);
					Point aBottomRight = ToScreen(new PointF(aBounds.Right, aBounds.Bottom));
					e.Graphics.DrawRectangle(Pens.Red, Rectangle.FromLTRB(aTopLeft.X, aTopLeft.Y, aBottomRight.X, aBottomRight.Y));
				}
		}
	}
}
