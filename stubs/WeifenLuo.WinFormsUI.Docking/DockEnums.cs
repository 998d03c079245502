// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking): the states, areas and document
// styles the suite's designers set. Values as in DockPanelSuite 2.x.
using System;

namespace WeifenLuo.WinFormsUI.Docking
{
	/// <summary>
	/// Where a content is shown.
	/// </summary>
	public enum DockState
	{
		Unknown = 0,
		Float = 1,
		DockTopAutoHide = 2,
		DockLeftAutoHide = 3,
		DockBottomAutoHide = 4,
		DockRightAutoHide = 5,
		Document = 6,
		DockTop = 7,
		DockLeft = 8,
		DockBottom = 9,
		DockRight = 10,
		Hidden = 11
	}

	/// <summary>
	/// Where a content may be docked by the user.
	/// </summary>
	[Flags]
	public enum DockAreas
	{
		Float = 1,
		DockLeft = 2,
		DockRight = 4,
		DockTop = 8,
		DockBottom = 16,
		Document = 32
	}

	public enum DocumentStyle
	{
		DockingMdi,
		DockingWindow,
		DockingSdi,
		SystemMdi
	}
}
