// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking): a plain panel that hosts each
// shown DockContent as a child control, docked to the side its DockState names (a document
// fills the rest). No tabs, captions, splitters or auto-hide strips.
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
	public class DockPanel : Panel
	{
		#region Fields
		private DockPanelSkin mSkin = new DockPanelSkin();
		private DocumentStyle mDocumentStyle = DocumentStyle.DockingMdi;
		private DockContent mActiveAutoHideContent;
		private bool mDockTabStatusDocument = true;
		private bool mDockTabStatusToolWindow = true;
		#endregion

		#region Properties
		public DockPanelSkin Skin
		{
			get { return mSkin; }
			set { mSkin = value; }
		}

		public DocumentStyle DocumentStyle
		{
			get { return mDocumentStyle; }
			set { mDocumentStyle = value; }
		}

		public DockContent ActiveAutoHideContent
		{
			get { return mActiveAutoHideContent; }
			set { mActiveAutoHideContent = value; }
		}

		/// <summary>
		/// Whether documents show their tab strip (kept only: the stand-in shows no tabs).
		/// </summary>
		public bool DockTabStatusDocument
		{
			get { return mDockTabStatusDocument; }
			set { mDockTabStatusDocument = value; }
		}

		/// <summary>
		/// Whether tool windows show their tab strip (kept only: the stand-in shows no tabs).
		/// </summary>
		public bool DockTabStatusToolWindow
		{
			get { return mDockTabStatusToolWindow; }
			set { mDockTabStatusToolWindow = value; }
		}

		public Color DockBackColor
		{
			get { return BackColor; }
			set { BackColor = value; }
		}
		#endregion

		/// <summary>
		/// Puts paramContent in the panel for paramState; a floating content stays a window of
		/// its own, owned by the panel's form.
		/// </summary>
		internal void Host(DockContent paramContent, DockState paramState)
		{
			if (paramState == DockState.Float)
			{
				if (paramContent.Parent != null)
					paramContent.Parent.Controls.Remove(paramContent);
				paramContent.TopLevel = true;
				paramContent.Dock = DockStyle.None;
				paramContent.Owner = FindForm();
				return;
			}
			if (paramContent.TopLevel)
			{
				paramContent.TopLevel = false;
				paramContent.FormBorderStyle = FormBorderStyle.None;
			}
			paramContent.Dock = GetDockStyle(paramState);
			if (paramContent.Parent != this)
				Controls.Add(paramContent);
			// Docking lays out the last child first: the sides go to the back, the document to
			// the front so that it fills what they leave.
			if (paramContent.Dock == DockStyle.Fill)
				paramContent.BringToFront();
			else
				paramContent.SendToBack();
		}

		private static DockStyle GetDockStyle(DockState paramState)
		{
			switch (paramState)
			{
				case DockState.DockLeft:
				case DockState.DockLeftAutoHide:
					return DockStyle.Left;
				case DockState.DockRight:
				case DockState.DockRightAutoHide:
					return DockStyle.Right;
				case DockState.DockTop:
				case DockState.DockTopAutoHide:
					return DockStyle.Top;
				case DockState.DockBottom:
				case DockState.DockBottomAutoHide:
					return DockStyle.Bottom;
				default:
					return DockStyle.Fill;
			}
		}
	}
}
