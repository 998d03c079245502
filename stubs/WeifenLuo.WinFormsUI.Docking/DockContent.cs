// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking): the suite's customised DockContent
// is an LVForm (help provider, HelpFileName, SetLanguage, OnTranslate) that a DockPanel shows.
using System.ComponentModel;
using RaltaLia.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
	public class DockContent : LVForm
	{
		#region Fields
		private DockPanel mDockPanel;
		private DockState mDockState = DockState.Unknown;
		private DockState mShowHint = DockState.Unknown;
		private DockAreas mDockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;
		private bool mHideOnClose;
		private bool mIsHidden = true;
		private string mTabText;
		#endregion

		#region Properties
		public DockPanel DockPanel
		{
			get { return mDockPanel; }
		}

		public DockState DockState
		{
			get { return mDockState; }
		}

		/// <summary>
		/// State taken by Show(DockPanel).
		/// </summary>
		public DockState ShowHint
		{
			get { return mShowHint; }
			set { mShowHint = value; }
		}

		public DockAreas DockAreas
		{
			get { return mDockAreas; }
			set { mDockAreas = value; }
		}

		/// <summary>
		/// Closing only hides the content, which can then be shown again.
		/// </summary>
		public bool HideOnClose
		{
			get { return mHideOnClose; }
			set { mHideOnClose = value; }
		}

		public bool IsHidden
		{
			get { return mIsHidden; }
		}

		public string TabText
		{
			get { return mTabText == null ? Text : mTabText; }
			set { mTabText = value; }
		}
		#endregion

		#region Show and hide
		/// <summary>
		/// Shows the content in paramDockPanel in its ShowHint state (a document when unset).
		/// </summary>
		public void Show(DockPanel paramDockPanel)
		{
			Show(paramDockPanel, mShowHint == DockState.Unknown || mShowHint == DockState.Hidden ? DockState.Document : mShowHint);
		}

		public void Show(DockPanel paramDockPanel, DockState paramDockState)
		{
			mDockPanel = paramDockPanel;
			mDockState = paramDockState;
			paramDockPanel.Host(this, paramDockState);
			Show();
		}

		/// <summary>
		/// Shows the content again where it was.
		/// </summary>
		public new void Show()
		{
			mIsHidden = false;
			base.Show();
		}

		public new void Hide()
		{
			mIsHidden = true;
			base.Hide();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (mHideOnClose && !e.Cancel)
			{
				e.Cancel = true;
				Hide();
			}
		}
		#endregion
	}
}
