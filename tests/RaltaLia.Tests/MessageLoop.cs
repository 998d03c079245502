using System;
using System.Threading;
using System.Windows.Forms;

namespace RaltaLia.Tests
{
	/// <summary>
	/// The tests run the programs' windows on their own thread: waiting pumps its message loop.
	/// </summary>
	internal static class MessageLoop
	{
		// Pumps the message loop until paramDone holds or paramMs have passed.
		public static bool Wait(Func<bool> paramDone, int paramMs)
		{
			DateTime aEnd = DateTime.Now.AddMilliseconds(paramMs);
			while (!paramDone() && DateTime.Now < aEnd)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return paramDone();
		}
	}
}
