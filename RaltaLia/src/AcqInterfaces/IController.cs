using RaltaLia.Acq;

namespace RaltaLia.AcqInterfaces
{
	/// <summary>
	/// An acquisition controller; a factory hands out only one.
	/// </summary>
	public interface IController
	{
	}

	/// <summary>
	/// Takes the buffers into which the acquisition server writes its records.
	/// </summary>
	public interface IBufferController
	{
		/// <summary>Registers a buffer that receives the records of its type code.</summary>
		void AddBuffer(LVAcqDataBuffer acqBuffer);
	}

	/// <summary>
	/// Inputs and outputs of an acquisition controller.
	/// </summary>
	public interface IIo
	{
	}
}
