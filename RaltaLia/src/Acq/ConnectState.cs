using System;

namespace RaltaLia.Acq
{
	/// <summary>
	/// State of the link with the acquisition box. It starts Disconnected.
	/// </summary>
	public enum ConnectState
	{
		/// <summary>Not connected yet.</summary>
		Disconnected = 0,
		/// <summary>The port is open.</summary>
		Connected,
		/// <summary>The box stopped answering.</summary>
		Lost,
		/// <summary>Name the controller uses for Lost.</summary>
		ConnectionLost = Lost
	}

	/// <summary>
	/// Carries the new state of the link with the acquisition box.
	/// </summary>
	public class ConnectEventArgs : EventArgs
	{
		private ConnectState mState;

		/// <summary>Initializes the arguments with the new state.</summary>
		public ConnectEventArgs(ConnectState state)
		{
			mState = state;
		}

		/// <summary>The new state.</summary>
		public ConnectState State
		{
			get { return mState; }
		}
	}

	/// <summary>
	/// Handles a change of the link with the acquisition box.
	/// </summary>
	public delegate void ConnectEventHandler(object sender, ConnectEventArgs e);
}
