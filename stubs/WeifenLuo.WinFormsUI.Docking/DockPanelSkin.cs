// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking): the skin classes the designers
// fill. The stand-in draws no tabs or captions, so it only keeps these values.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WeifenLuo.WinFormsUI.Docking
{
	public class DockPanelGradient
	{
		private Color mStartColor = SystemColors.Control;
		private Color mEndColor = SystemColors.Control;
		private LinearGradientMode mLinearGradientMode = LinearGradientMode.Horizontal;

		public Color StartColor
		{
			get { return mStartColor; }
			set { mStartColor = value; }
		}

		public Color EndColor
		{
			get { return mEndColor; }
			set { mEndColor = value; }
		}

		public LinearGradientMode LinearGradientMode
		{
			get { return mLinearGradientMode; }
			set { mLinearGradientMode = value; }
		}
	}

	public class TabGradient : DockPanelGradient
	{
		private Color mTextColor = SystemColors.ControlText;

		public Color TextColor
		{
			get { return mTextColor; }
			set { mTextColor = value; }
		}
	}

	public class AutoHideStripSkin
	{
		private DockPanelGradient mDockStripGradient = new DockPanelGradient();
		private TabGradient mTabGradient = new TabGradient();

		public DockPanelGradient DockStripGradient
		{
			get { return mDockStripGradient; }
			set { mDockStripGradient = value; }
		}

		public TabGradient TabGradient
		{
			get { return mTabGradient; }
			set { mTabGradient = value; }
		}
	}

	public class DockPaneStripGradient
	{
		private DockPanelGradient mDockStripGradient = new DockPanelGradient();
		private TabGradient mActiveTabGradient = new TabGradient();
		private TabGradient mInactiveTabGradient = new TabGradient();

		public DockPanelGradient DockStripGradient
		{
			get { return mDockStripGradient; }
			set { mDockStripGradient = value; }
		}

		public TabGradient ActiveTabGradient
		{
			get { return mActiveTabGradient; }
			set { mActiveTabGradient = value; }
		}

		public TabGradient InactiveTabGradient
		{
			get { return mInactiveTabGradient; }
			set { mInactiveTabGradient = value; }
		}
	}

	public class DockPaneStripToolWindowGradient : DockPaneStripGradient
	{
		private TabGradient mActiveCaptionGradient = new TabGradient();
		private TabGradient mInactiveCaptionGradient = new TabGradient();

		public TabGradient ActiveCaptionGradient
		{
			get { return mActiveCaptionGradient; }
			set { mActiveCaptionGradient = value; }
		}

		public TabGradient InactiveCaptionGradient
		{
			get { return mInactiveCaptionGradient; }
			set { mInactiveCaptionGradient = value; }
		}
	}

	public class DockPaneStripSkin
	{
		private DockPaneStripGradient mDocumentGradient = new DockPaneStripGradient();
		private DockPaneStripToolWindowGradient mToolWindowGradient = new DockPaneStripToolWindowGradient();

		public DockPaneStripGradient DocumentGradient
		{
			get { return mDocumentGradient; }
			set { mDocumentGradient = value; }
		}

		public DockPaneStripToolWindowGradient ToolWindowGradient
		{
			get { return mToolWindowGradient; }
			set { mToolWindowGradient = value; }
		}
	}

	public class DockPanelSkin
	{
		private AutoHideStripSkin mAutoHideStripSkin = new AutoHideStripSkin();
		private DockPaneStripSkin mDockPaneStripSkin = new DockPaneStripSkin();

		public AutoHideStripSkin AutoHideStripSkin
		{
			get { return mAutoHideStripSkin; }
			set { mAutoHideStripSkin = value; }
		}

		public DockPaneStripSkin DockPaneStripSkin
		{
			get { return mDockPaneStripSkin; }
			set { mDockPaneStripSkin = value; }
		}
	}
}
