using System;
using System.Threading;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Acq
{
	/// <summary>Returns the data provider a client thread reads from.</summary>
	public delegate IAcqDataProvider InitializeAcq();

	/// <summary>Receives a batch of records.</summary>
	public delegate void UpdateData(LVAcqData[] aData);

	/// <summary>
	/// A client of the acquisition server.
	/// </summary>
	public interface IAcqClient
	{
	}

	/// <summary>
	/// Client thread of an instrument: it gets its data provider once, then hands each batch of
	/// records to the instrument. It ends when stopped or when the server goes away.
	/// </summary>
	public class LVAcqClient : IAcqClient
	{
		private const int READ_TIMEOUT = 500;

		private InitializeAcq mInitialize;
		private UpdateData mUpdate;
		private Thread mThread;
		private volatile bool mRunning = true;

		/// <summary>
		/// Initializes the client; the thread starts with ResumeThread.
		/// </summary>
		public LVAcqClient(InitializeAcq init, UpdateData update)
		{
			mInitialize = init;
			mUpdate = update;
			mThread = new Thread(new ThreadStart(Run));
			mThread.Name = "LVAcqClient";
			mThread.IsBackground = true;
		}

		/// <summary>Starts the thread.</summary>
		public void ResumeThread()
		{
			if ((mThread.ThreadState & ThreadState.Unstarted) != 0)
				mThread.Start();
		}

		/// <summary>Stops the thread.</summary>
		public void StopThread()
		{
			mRunning = false;
			if (mThread.IsAlive && Thread.CurrentThread != mThread)
				mThread.Join(2 * READ_TIMEOUT);
		}

		private void Run()
		{
			try
			{
				IAcqDataProvider provider = mInitialize();
				while (mRunning && provider != null)
				{
					LVAcqData[] data = provider.GetData(READ_TIMEOUT);
					if (data != null && mRunning)
						mUpdate(data);
				}
			}
			catch (Exception e)
			{
				// The server closed or could not be reached: the instrument gets no more data.
				System.Diagnostics.Trace.WriteLine(e.Message);
			}
		}
	}
}
