using System;

namespace RaltaLia.Acq
{
	/// <summary>
	/// One acquisition record: a type code and a fixed number of raw bytes that the derived
	/// class decodes. Records travel by value between the acquisition server and the instruments.
	/// </summary>
	[Serializable]
	public abstract class LVAcqData : ICloneable
	{
		/// <summary>Raw bytes of the record.</summary>
		protected byte[] mData;

		private LVAcqDataType mDataType;

		/// <summary>
		/// Initializes a record of the given type holding nbBytes bytes.
		/// </summary>
		protected LVAcqData(LVAcqDataType type, int nbBytes)
		{
			mDataType = type;
			mData = new byte[nbBytes];
		}

		/// <summary>Type code of the record.</summary>
		public LVAcqDataType DataType
		{
			get { return mDataType; }
		}

		/// <summary>Number of bytes the record holds.</summary>
		public int Size
		{
			get { return mData.Length; }
		}

		/// <summary>Copies the record.</summary>
		public abstract object Clone();

		/// <summary>
		/// Fills the record from raw bytes; bytes beyond the record are dropped, missing ones stay 0.
		/// </summary>
		internal void SetData(byte[] data)
		{
			Array.Copy(data, mData, Math.Min(data.Length, mData.Length));
		}
	}
}
