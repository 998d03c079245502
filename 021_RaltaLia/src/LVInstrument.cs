using System;
using RaltaLia.AcqInterfaces;

namespace RaltaLia
{
	/// <summary>
	/// Base of the instruments: a program started by another one, which passes the address of its
	/// acquisition factory and its main window.
	/// </summary>
	public abstract class LVInstrument : LVApp
	{
		/// <summary>
		/// Acquisition factory of the starting program (an IFactory proxy).
		/// </summary>
		protected object mAcqFactory;

		/// <summary>
		/// paramMainWnd is the starting program's main window handle as decimal text (empty or
		/// null when the instrument runs alone).
		/// </summary>
		protected LVInstrument(IFactory paramAcqFactory, string paramMainWnd)
		{
			mAcqFactory = paramAcqFactory;
			if (paramMainWnd != null && paramMainWnd != "")
				mWndParent = new IntPtr(Convert.ToInt32(paramMainWnd));
		}
	}
}
