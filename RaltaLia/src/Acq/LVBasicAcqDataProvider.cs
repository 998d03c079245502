using System;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Acq
{
	/// <summary>
	/// Data provider built in the acquisition server for one instrument: it registers a buffer
	/// for the records of one class and returns them in batches.
	/// </summary>
	public class LVBasicAcqDataProvider : MarshalByRefObject, IBasicAcqDataProvider
	{
		private IFactory mFactory;
		private LVAcqDataBuffer mBuffer;
		private Type mDataType;
		private int mNbData = 1;

		/// <summary>
		/// Initializes a provider that finds the buffer controller through the factory.
		/// </summary>
		public LVBasicAcqDataProvider(IFactory factory)
		{
			mFactory = factory;
		}

		/// <summary>
		/// Starts receiving records of dataType (an LVAcqData class), nbData per batch.
		/// </summary>
		public void InitDataReception(Type dataType, int nbData)
		{
			LVAcqData sample = (LVAcqData)Activator.CreateInstance(dataType);
			mDataType = dataType;
			mNbData = Math.Max(1, nbData);
			mBuffer = new LVAcqDataBuffer((int)sample.DataType, sample.Size);
			((IBufferController)mFactory.GetInstanceOf(typeof(IBufferController))).AddBuffer(mBuffer);
		}

		/// <summary>
		/// Returns the next nbData records, or null when they did not come within timeout
		/// milliseconds.
		/// </summary>
		public LVAcqData[] GetData(int timeout)
		{
			if (mBuffer == null)
				return null;
			LVAcqData[] records = new LVAcqData[mNbData];
			for (int i = 0; i < mNbData; i++)
			{
				byte[] raw = mBuffer.Read(timeout);
				if (raw == null)
					return null;
				records[i] = (LVAcqData)Activator.CreateInstance(mDataType);
				records[i].SetData(raw);
			}
			return records;
		}

		/// <summary>
		/// The provider lives as long as the server: instruments may stay idle for long.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
