using System.Collections;

namespace RaltaLia.Acq
{
	/// <summary>
	/// The buffers registered with the acquisition server, by type code. Buffers are added from
	/// remoting threads while the receiver thread looks them up, so every access is locked.
	/// </summary>
	public class LVAcqDataVirtualBuffer
	{
		private Hashtable mBuffers = new Hashtable();

		/// <summary>Registers a buffer under its type code.</summary>
		public void AddBuffer(LVAcqDataBuffer buffer)
		{
			lock (mBuffers)
			{
				ArrayList list = (ArrayList)mBuffers[buffer.DataType];
				if (list == null)
					mBuffers[buffer.DataType] = list = new ArrayList();
				list.Add(buffer);
			}
		}

		/// <summary>Unregisters a buffer.</summary>
		public void RemoveBuffer(LVAcqDataBuffer buffer)
		{
			lock (mBuffers)
			{
				ArrayList list = (ArrayList)mBuffers[buffer.DataType];
				if (list != null)
					list.Remove(buffer);
			}
		}

		/// <summary>
		/// Returns a copy of the list of buffers registered under a type code, or null if none.
		/// </summary>
		public ArrayList FindBuffers(int dataType)
		{
			lock (mBuffers)
			{
				ArrayList list = (ArrayList)mBuffers[dataType];
				return (list == null) ? null : new ArrayList(list);
			}
		}
	}
}
