/*
 * Builds the byte frames sent to the box and names their codes and reply sizes. Every factory
 * returns a new array laid out as 0xAA, the command code, a byte equal to the frame length minus
 * one, the payload, then 0xAB, with multi-byte values low byte first. The receiver queues each
 * frame with a CommandReturnLength value and matches replies by the code byte and by whole-frame
 * comparison.
 */
namespace RaltaLia.CallaRex.Acq
{
	/// <summary>
	/// Command enumeration.
	/// </summary>
	public class LVMWDaiCommand
	{
		// Define number of acquisition points.
		private const int NBR_ACQ_POINTS = 512;

		///<summary>
		/// Command enumerations.
		///</summary>
		public enum Commands
		{
			/// <summary>
			/// The code is byte 1 of each frame; the receiver tests byte 1 to decide where a reply
			/// is read.
			/// </summary>
			SetACSource     = 0x01,
			SetCtrlReg      = 0x02,
			SetVCOFreq      = 0x03,
			SetSWRCF        = 0x04,
			SetADC1         = 0x05,
			SetADC2         = 0x06,
			SetADC3         = 0x07,
			SetScopeTB      = 0x08,
			SetADC4         = 0x09,
			SetScopeTrig    = 0x0A,
			SendToDAC       = 0x0B,
			SetScopeSrc     = 0x0C,
			SetIThermistor  = 0x0D,
            RequestVCOFreq  = 0x20,
			RequestADC1     = 0x21,
			RequestADC2     = 0x22,
			RequestADC3     = 0x23,
			RequestADC4     = 0x24,
			RequestSWRFilterOut = 0x25,
			RequestRAM      = 0x26,
			RequestFirmware = 0x27,
			PollScopeAcq    = 0x28
		};

		// Command return length
		public enum CommandReturnLength
		{
			/// <summary>
			/// Reply byte count to pass to AddCommand with each frame; 0 means nothing is read
			/// back. Names such as VoltMeter match the factory methods, not Commands.
			/// </summary>
			SetACSource    = 0,
			SetCtrlReg     = 0,
			SetVCOFreq     = 0,
			SetSWRCF       = 0,
			SetADC1        = 0,
			SetADC2        = 0,
			SetADC3        = 0,
			SetADC4        = 0,
			SetScopeTB     = 0,
			SetScopeTrig   = 0,
			SendToDAC      = 0,
			SetScopeSrc    = 0,
			SetIThermistor = 0,
			RequestVCOFreq = 5,
			VoltMeter      = 5,
			Ammeter        = 5,
			SWRMeter       = 5,
			PowerMeter     = 5,
			RequestSWRFilterOut = 7,
			RequestRAM     = NBR_ACQ_POINTS * 2,
			Firmware       = 6,
			PollScopeAcq   = 4
		};

		/// <summary>
		/// Commandes Bufferisees.
		/// </summary>
		public static byte[] VoltMeter()
		{
			// Meter frames use the RequestADC1-4 codes (VoltMeter 0x21, Ammeter 0x22, SWRMeter
			// 0x23, PowerMeter 0x24) and carry no payload.
			return new byte[] { 0xAA, 0x21, 0x03, 0xAB };
		}

		public static byte[] Ammeter()
		{
			return new byte[] { 0xAA, 0x22, 0x03, 0xAB };
		}

		public static byte[] SWRMeter()
		{
			return new byte[] { 0xAA, 0x23, 0x03, 0xAB };
		}

		public static byte[] PowerMeter()
		{
			return new byte[] { 0xAA, 0x24, 0x03, 0xAB };
		}

		public static byte[] SetADC1(byte data)
		{
			return new byte[] { 0xAA, 0x05, 0x04, data, 0xAB };
		}

		public static byte[] SetADC2(byte data)
		{
			return new byte[] { 0xAA, 0x06, 0x04, data, 0xAB };
		}

		public static byte[] SetADC3(byte data)
		{
			return new byte[] { 0xAA, 0x07, 0x04, data, 0xAB };
		}

		public static byte[] SetADC4(byte data)
		{
			return new byte[] { 0xAA, 0x09, 0x04, data, 0xAB };
		}

		public static byte[] SetIThermistor()
		{
			return new byte[] { 0xAA, 0x0D, 0x07, 0x00, 0x00, 0x00, 0x00, 0xAB };
		}

		public static byte[] SetCtrlReg(byte data)
		{
			return new byte[] { 0xAA, 0x02, 0x04, data, 0xAB };
		}

		public static byte[] SetVCOFreq(float data)
		{
			byte[] tabByte = new byte[6];
			long freq;

			// Example: 5.0 gives 511.5, truncated to 511, sent as 0xFF then 0x01; values reaching
			// 1024 are held at 1023.
			freq = (long)((data / 10.0f) * 1023);

			// if we want to set the VCO to 10v, set the 10 bits DAC to 0x3FF
			if (freq >= 1024)
			{
				freq = 1023;
			}
			tabByte[0] = 0xAA;
			tabByte[1] = 0x03;
			tabByte[2] = 0x05;
			tabByte[3] = (byte)(freq & 0xFF);
			tabByte[4] = (byte)(freq / 256);
			tabByte[5] = 0xAB;

			return tabByte;
		}

		public static byte[] SetACSource (int data)
		{
			// Low byte, then data / 256 as a byte, the high byte for values 0-65535.
			byte[] commandArray = { 0xAA, 0x01, 0x05, (byte)(data&0xFF), (byte)(data/256), 0xAB };
			return commandArray;
		}

		public static byte[] SendToDAC(byte[] data, int nbrBytes, int addr)
		{
			// Adresse sur 5 bits.
			byte A4_0 = (byte)(((nbrBytes - 1) * 32) + addr);
			byte NbrBytes = (byte)(nbrBytes * 2 + 1);

			// Three data bytes are always sent whatever nbrBytes is, so data needs at least three
			// elements.
			byte[] commandArray = { 0xAA, 0x0B, 0x08, NbrBytes, A4_0, data[0], data[1], data[2], 0xAB };

			return commandArray;
		}

		public static byte[] SetScopeTB(int timeBase)
		{
			// 32-bit time base, low byte first.
			byte[] commandArray = { 0xAA, 0x08, 0x07, (byte)(timeBase & 0xFF), (byte)((timeBase >> 8) & 0xFF), (byte)((timeBase >> 16) & 0xFF), (byte)((timeBase >> 24) & 0xFF), 0xAB };
			return commandArray;
		}

		public static byte[] SetScopeTrig(byte level, byte syncAndSlope)
		{
			byte[] commandArray = { 0xAA, 0x0A, 0x05, level, syncAndSlope, 0xAB };
			return commandArray;
		}

		public static byte[] SetScopeSrc(byte ch1Src, byte ch2Src, byte trigSrc)
		{
			// ch1Src in bits 0-2, ch2Src in bits 3-5, trigSrc from bit 6, for sources that fit: 1,
			// 2, 1 give 1 + 16 + 64 = 81.
			byte[] commandArray = { 0xAA, 0x0C, 0x04, ((byte)(trigSrc * (64) + ch2Src * (8) + ch1Src)), 0xAB };
			return commandArray;
		}

		public static byte[] RequestRAM()
		{
			return new byte[] { 0xAA, 0x26, 0x03, 0xAB };
		}

		public static byte[] SWRFilterOut()
		{
			return new byte[] { 0xAA, 0x25, 0x03, 0xAB };
		}

		public static byte[] Firmware()
		{
			return new byte[] { 0xAA, 0x27, 0x03, 0xAB };
		}

		public static byte[] PollScopeAcq()
		{
			return new byte[] { 0xAA, 0x28, 0x03, 0xAB };
		}

		public static byte[] SetSWRCF(float frequency)
		{
			byte[] commandArray = new byte[10];
			byte[] tabByte = new byte[6];
			long freq;
			freq = (long)((double)8796093022208 * frequency * 1.3e-6);
			
			// Splits the value into six bytes, low first, peeling off the highest byte whose test
			// passes; a byte whose test fails stays 0. Example: 0x012345 gives byte 2 = 0x01, byte
			// 1 = 0x23, byte 0 = 0x45.
			if (freq > 0x000000FFFFFFFFFF)
			{
				tabByte[5] = (byte)(freq / 0x10000000000);
				freq -= tabByte[5] * 0x10000000000;
			}
			
			if (freq > 0x00000000FFFFFFFF)
			{
				tabByte[4] = (byte)(freq / (0x100000000));
				freq -= tabByte[4] * (0x100000000);
			}
			
			if (freq > 0x0000000000FFFFFF)
			{
				tabByte[3] = (byte)(freq / (0x1000000));
				freq -= tabByte[3] * (0x1000000);
			}
			
			if (freq > 0x000000000000FFFF)
			{
				tabByte[2] = (byte)(freq / (0x10000));
				freq -= tabByte[2] * (0x10000);
			}
			if (freq > 0x00000000000000FF)
			{
				tabByte[1] = (byte)(freq / (0x100));
				freq -= tabByte[1] * (0x100);
			}
			tabByte[0] = (byte)freq;
			
			commandArray[0] = 0xAA;
			commandArray[1] = 0x04;
			commandArray[2] = 0x09;
			commandArray[3] = tabByte[0];
			commandArray[4] = tabByte[1];
			commandArray[5] = tabByte[2];
			commandArray[6] = tabByte[3];
			commandArray[7] = tabByte[4];
			commandArray[8] = tabByte[5];
			commandArray[9] = 0xAB;

			return commandArray;
		}

		public static byte[] AskFreq()
		{
			return new byte[] { 0xAA, 0x20, 0x03, 0xAB };
		}
	}
}
