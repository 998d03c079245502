/*
 * Holds one power meter sample in an 8-byte acquisition buffer; PowerMeterValue reads its first
 * four bytes as a float, and Clone copies the whole buffer.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Acq;
using RaltaLia.Instruments.LVPowerMeter;


namespace RaltaLia.CallaRex.LVPowerMeterMW
{
	[Serializable]
	public class PowerMeterData : LVAcqData
	{
		private const int NB_BYTES = 8;

		public PowerMeterData()
			: base(LVAcqDataType.PowerMeter, NB_BYTES)
		{
		}

		public override object Clone()
		{
			PowerMeterData data = new PowerMeterData();
			mData.CopyTo(data.mData, 0);

			return data;
		}

		/// <summary>
		/// Bytes are copied into the float's own storage, so their meaning follows the machine's
		/// byte order; bytes 4 to 7 are not read.
		/// </summary>
		public unsafe float PowerMeterValue()
		{
			float value;
			((byte*)&value)[3] = mData[3];
			((byte*)&value)[2] = mData[2];
			((byte*)&value)[1] = mData[1];
			((byte*)&value)[0] = mData[0];

			return value;
		}
	}
}
