using System;
using RaltaLia.Acq;

namespace RaltaLia.AcqInterfaces
{
	/// <summary>
	/// Hands the records of the acquisition server to an instrument.
	/// </summary>
	public interface IAcqDataProvider
	{
		/// <summary>
		/// Returns the next batch of records, or null when none came within timeout milliseconds.
		/// </summary>
		LVAcqData[] GetData(int timeout);
	}

	/// <summary>
	/// A data provider that delivers records of one class in batches of a fixed size.
	/// </summary>
	public interface IBasicAcqDataProvider : IAcqDataProvider
	{
		/// <summary>
		/// Starts receiving records of dataType (an LVAcqData class), nbData per batch.
		/// </summary>
		void InitDataReception(Type dataType, int nbData);
	}
}
