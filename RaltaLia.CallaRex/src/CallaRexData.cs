/*
 * Wraps an 8-byte command packet and reads the VCO frequency as a float from its first four bytes.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.CallaRex
{	
	//------ CallaRexData ------------------------------------------------
	[Serializable]
	public class CallaRexData : LVAcqData
	{  
		const int NB_BYTES			     = 8;

		// ------------------------------
		// CONSTRUCTORS
		// ------------------------------
		public CallaRexData()
			:base ( LVAcqDataType.COMMANDPACKET,  NB_BYTES)
		{
			
		}
	
		public override object Clone()
		{
			return null;
		}
  
		/// <summary>
		/// Byte i of the float is set from mData[i] for i from 0 to 3, so the bytes are taken in
		/// the machine's native order; bytes 4 to 7 are not read.
		/// </summary>
		public float  VCOFreq()
		{
			unsafe
			{
				float l;
				((byte*)&l)[3] = this.mData[3];
				((byte*)&l)[2] = this.mData[2];
				((byte*)&l)[1] = this.mData[1];
				((byte*)&l)[0] = this.mData[0];
				return l; 
			}
		}
	} // ------ CallaRexData ------------------------------------------------
}
