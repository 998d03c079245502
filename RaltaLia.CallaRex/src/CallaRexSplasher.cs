using System.Threading;
using System.Windows.Forms;

namespace RaltaLia.CallaRex
{
	/// <summary>
	/// Summary description for Splasher.
	/// </summary>
	public class CallaRexSplasher
	{
		/// <summary>
		/// Only one splash screen exists at a time; a null thread means none is showing.
		/// </summary>
		private static CallaRexSplashScreen mSplashScreen;
		private	static Thread mThread;

		public CallaRexSplasher()
		{
		}
		// ---- Show ---
		//
		static public void Show() 
		{
			if (mThread == null)
			{
				mSplashScreen = new CallaRexSplashScreen();
				mThread = new Thread(new ThreadStart(ShowThread));
				// Background thread so a splash still running cannot keep the process alive at
				// exit.
				mThread.IsBackground = true;
				// STA is required for a Windows Forms message loop on this thread.
				mThread.SetApartmentState(ApartmentState.STA);
				mThread.Start();
				// Gives the splash thread time to create its window before startup continues.
				Thread.Sleep(500);
			}
		} // ---- Show ---

		// ---- Close ---
		//
		static public void Close()  
		{
			if ((mSplashScreen != null) && (mThread != null))
			{
				try
				{
					// The form belongs to the splash thread, so it is closed through Invoke; a
					// failure is ignored and the state still resets.
					mSplashScreen.Invoke(new MethodInvoker(mSplashScreen.Close));
				}
				catch
				{
					// Something happend
				}
				// Clearing both fields lets a later Show create a new splash.
				mThread = null;
				mSplashScreen = null;
			}
		} // ---- Close ---

		// --- SetMinimumTime ---
		//
		static public void SetMinimumTime(int milliseconds)
		{
			if (mSplashScreen != null)
			{
				mSplashScreen.SetMinimumTime(milliseconds);
			}
		} // --- SetMinimumTime ---

		// --- ShowThread --- 
		//
		private static void ShowThread()
		{
			// Despite the fact that we create this thread as a background thread, this flag must not
			// be set to false here. Otherwise, DoEvents gets confused and quits running the thread
			//
			Application.DoEvents();
			// Runs the splash's own message loop on this thread until the form closes.
			Application.Run(mSplashScreen);
		} // --- ShowThread --- 
	}
}
