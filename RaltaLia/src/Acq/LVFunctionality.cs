using RaltaLia.AcqInterfaces;

namespace RaltaLia.Acq
{
	/// <summary>
	/// An acquisition task driven through a controller, started and stopped as a whole.
	/// </summary>
	public abstract class LVFunctionality
	{
		/// <summary>The controller the task drives.</summary>
		protected IController mController;

		/// <summary>Starts the task.</summary>
		public abstract void Start();

		/// <summary>Stops the task.</summary>
		public abstract void Stop();
	}
}
