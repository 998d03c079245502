using System;
using System.Collections;
using System.Threading;

namespace RaltaLia.Acq
{
	/// <summary>
	/// Queue of raw records of one type code, filled by the acquisition server. Each Write is one
	/// whole record: it is cut or padded with zeros to the record size. When nobody reads, the
	/// oldest records are dropped.
	/// </summary>
	public class LVAcqDataBuffer
	{
		private const int CAPACITY = 64;

		private int mDataType;
		private int mRecordSize;
		private Queue mRecords = new Queue();

		/// <summary>
		/// Initializes a buffer for records of the given type code and size in bytes.
		/// </summary>
		public LVAcqDataBuffer(int dataType, int recordSize)
		{
			mDataType = dataType;
			mRecordSize = recordSize;
		}

		/// <summary>Type code of the records this buffer takes.</summary>
		public int DataType
		{
			get { return mDataType; }
		}

		/// <summary>
		/// Adds one record made of count bytes of data from offset.
		/// </summary>
		public void Write(byte[] data, int offset, int count)
		{
			byte[] record = new byte[mRecordSize];
			Array.Copy(data, offset, record, 0, Math.Min(count, mRecordSize));
			lock (mRecords)
			{
				if (mRecords.Count >= CAPACITY)
					mRecords.Dequeue();
				mRecords.Enqueue(record);
				Monitor.PulseAll(mRecords);
			}
		}

		/// <summary>
		/// Takes the oldest record, waiting up to timeout milliseconds; null when none came.
		/// </summary>
		public byte[] Read(int timeout)
		{
			lock (mRecords)
			{
				if (mRecords.Count == 0)
					Monitor.Wait(mRecords, timeout);
				return (mRecords.Count > 0) ? (byte[])mRecords.Dequeue() : null;
			}
		}
	}
}
