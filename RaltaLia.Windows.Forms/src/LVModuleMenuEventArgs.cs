using System;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Item of an LVModuleMenu event, named by its Id.
	/// </summary>
	public class LVModuleMenuEventArgs : EventArgs
	{
		private string mId;

		public LVModuleMenuEventArgs(string paramId)
		{
			mId = paramId;
		}

		public string Id
		{
			get { return mId; }
		}
	}

	/// <summary>
	/// Owner-drawn item of an LVModuleMenu: where and with what to draw it.
	/// </summary>
	public class LVModuleMenuDrawEventArgs : LVModuleMenuEventArgs
	{
		private Graphics mGraphics;
		private Rectangle mBounds;

		public LVModuleMenuDrawEventArgs(string paramId, Graphics paramGraphics, Rectangle paramBounds)
			: base(paramId)
		{
			mGraphics = paramGraphics;
			mBounds = paramBounds;
		}

		public Graphics Graphics
		{
			get { return mGraphics; }
		}

		public Rectangle Bounds
		{
			get { return mBounds; }
		}
	}
}
