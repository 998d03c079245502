// STAND-IN: this file replaces the driver of the microwave acquisition box (DAI) and the box
// itself. It is not the product's driver. It decodes the command frames it is sent and answers
// each request with a reply of the length the receiver expects. The box is present while the
// text file named by the environment variable LVMWDAI_BOX exists; that file, re-read on each
// read, gives the readings, one "key = value" a line ('#' starts a comment), zero where absent:
//   adc1 .. adc4   ADC counts (0-4095) of inputs 1-4 (voltmeter, ammeter, SWR, power meter)
//   vco            VCO frequency in GHz, reported in counts of 0.000512 GHz
//   swr1, swr2     SWR filter outputs in ADC counts
//   scope1, scope2 scope samples (0-255, 128 = 0 V on a bipolar input), repeated over the capture
//   model, revision  firmware model and revision
//   power4         RF power (mW) at the power meter's sensor while RF is on; when set, input 4
//                  reads the sensor's bridge (see PowerMeterCount) instead of adc4
// Deleting the file makes the box stop answering.
using System;
using System.Collections;
using System.Globalization;
using System.IO;

namespace RaltaLia.LVMWDaiComm
{
	/// <summary>
	/// Stand-in for the driver of the acquisition box: one instance shared by every caller.
	/// </summary>
	public class AcqWrapped
	{
		/// <summary>Environment variable naming the readings file.</summary>
		public const string BOX_VARIABLE = "LVMWDAI_BOX";

		private static AcqWrapped mInstance = new AcqWrapped();

		private ArrayList mSentFrames = ArrayList.Synchronized(new ArrayList());
		private byte mRequest;
		private bool mTrigHardware;
		private int mCtrlReg = 0x01;
		private int mDac4;
		private int mACSource;
		private int mADC4;

		/// <summary>Returns the driver.</summary>
		public static AcqWrapped CreateInstance()
		{
			return mInstance;
		}

		/// <summary>Every well-formed frame the box received, oldest first.</summary>
		public ArrayList SentFrames
		{
			get { return mSentFrames; }
		}

		/// <summary>The box is never busy.</summary>
		public bool IsDaiBusy()
		{
			return false;
		}

		/// <summary>Opens the port: 1 when the box is there, 0 otherwise.</summary>
		public int PortInitAcq()
		{
			return (ReadBox() != null) ? 1 : 0;
		}

		/// <summary>
		/// Sends one frame (0xAA, opcode, length - 1, data, 0xAB); a request opcode (0x20 and
		/// up) makes the next read return its reply. Returns 0 when the box is absent.
		/// </summary>
		public int WriteDataAcq(byte[] frame, int length)
		{
			if (ReadBox() == null)
				return 0;
			if (length < 4 || frame[0] != 0xAA || frame[2] != length - 1 || frame[length - 1] != 0xAB)
				return 0;
			byte[] copy = new byte[length];
			Array.Copy(frame, copy, length);
			mSentFrames.Add(copy);
			if (frame[1] == 0x0A)
				mTrigHardware = (frame[4] & 0x02) != 0;
			if (frame[1] == 0x02)
				mCtrlReg = frame[3];
			if (frame[1] == 0x01)
				mACSource = frame[3] + 256 * frame[4];
			if (frame[1] == 0x09)
				mADC4 = frame[3];
			if (frame[1] == 0x0B && (frame[4] & 0x1F) == 0)
				mDac4 = (frame[5] << 16) + (frame[6] << 8) + frame[7];
			mRequest = (frame[1] >= 0x20) ? frame[1] : (byte)0;
			return 1;
		}

		/// <summary>
		/// Reads the raw reply to the last request into buffer; 0 when the box does not answer.
		/// </summary>
		public int ReadBufferAcq(int length, byte[] buffer)
		{
			byte[] reply = Reply();
			if (reply == null)
				return 0;
			Array.Copy(reply, buffer, Math.Min(Math.Min(length, reply.Length), buffer.Length));
			return 1;
		}

		/// <summary>
		/// Reads the reply to the last request and decodes its 16-bit counts into values;
		/// 0 when the box does not answer.
		/// </summary>
		public int ReadDataAcq(int length, float[] values)
		{
			byte[] reply = Reply();
			if (reply == null)
				return 0;
			for (int i = 0; i < values.Length && 3 + 2 * i < reply.Length - 1; i++)
				values[i] = reply[2 + 2 * i] + 256 * reply[3 + 2 * i];
			return 1;
		}

		// Builds the reply frame to the pending request from the readings file; null if the box
		// is absent or nothing was asked.
		private byte[] Reply()
		{
			Hashtable box = ReadBox();
			byte request = mRequest;
			mRequest = 0;
			if (box == null || request == 0)
				return null;
			switch (request)
			{
				case 0x20:
					return Frame(request, Count(box, "vco", 0.000512));
				case 0x21:
				case 0x22:
				case 0x23:
				case 0x24:
					if (request == 0x24 && box.ContainsKey("power4"))
						return Frame(request, PowerMeterCount(box));
					return Frame(request, Count(box, "adc" + (request - 0x20), 1));
				case 0x25:
					return Frame(request, Count(box, "swr1", 1), Count(box, "swr2", 1));
				case 0x26:
					// Raw samples, channel 1 then channel 2: 256 each with the hardware trigger,
					// 512 each otherwise.
					int half = mTrigHardware ? 256 : 512;
					byte[] ram = new byte[2 * half];
					Samples(box, "scope1", ram, 0, half);
					Samples(box, "scope2", ram, half, half);
					return ram;
				case 0x27:
					int model = Count(box, "model", 1);
					return new byte[] { 0xAA, request, (byte)Count(box, "revision", 1), (byte)(model & 0xFF), (byte)(model >> 8), 0xAB };
				case 0x28:
					// A capture is always ready.
					return new byte[] { 0xAA, request, 0x01, 0xAB };
			}
			return null;
		}

		// The power meter's sensor is held at 10 mW of heat by the program's loop: the RF input
		// (power4 while the control register's bit 0 is clear), the DC of DAC 4 (2.697 V full
		// scale into 400 ohm) and the AC source (0.1 mW at full scale). Input 4 reads 2048 plus
		// the heat missing, 2 counts per uW (20 with the ADC 4 gain bits 2 or 4), and 2048
		// while grounded (control register bit 0x20 clear).
		private int PowerMeterCount(Hashtable box)
		{
			if ((mCtrlReg & 0x20) == 0)
				return 2048;
			double rf = ((mCtrlReg & 0x01) == 0) ? ((double[])box["power4"])[0] : 0;
			double dac = mDac4 / (double)0xFFFFFF;
			double ac = mACSource / 1023.0;
			double heat = rf + 2.697 * 2.697 / 400 * 1000 * dac * dac + 0.1 * ac * ac;
			double perMicroWatt = ((mADC4 & 0x06) != 0) ? 20 : 2;
			return (int)Math.Max(0, Math.Min(4095, 2048 + perMicroWatt * 1000 * (10 - heat)));
		}

		private static byte[] Frame(byte request, params int[] counts)
		{
			byte[] frame = new byte[3 + 2 * counts.Length];
			frame[0] = 0xAA;
			frame[1] = request;
			for (int i = 0; i < counts.Length; i++)
			{
				frame[2 + 2 * i] = (byte)(counts[i] & 0xFF);
				frame[3 + 2 * i] = (byte)(counts[i] >> 8);
			}
			frame[frame.Length - 1] = 0xAB;
			return frame;
		}

		// First value of a key divided by its unit, as a 16-bit count.
		private static int Count(Hashtable box, string key, double unit)
		{
			double[] v = (double[])box[key];
			if (v == null || v.Length == 0)
				return 0;
			return (int)Math.Max(0, Math.Min(0xFFFF, Math.Round(v[0] / unit)));
		}

		private static void Samples(Hashtable box, string key, byte[] ram, int offset, int count)
		{
			double[] v = (double[])box[key];
			for (int i = 0; v != null && v.Length > 0 && i < count; i++)
				ram[offset + i] = (byte)Math.Max(0, Math.Min(255, v[i % v.Length]));
		}

		// The readings file as key -> values, or null when the box is absent.
		private static Hashtable ReadBox()
		{
			string path = Environment.GetEnvironmentVariable(BOX_VARIABLE);
			string[] lines;
			try
			{
				if (String.IsNullOrEmpty(path) || !File.Exists(path))
					return null;
				lines = File.ReadAllLines(path);
			}
			catch (IOException)
			{
				return null;
			}
			Hashtable box = new Hashtable();
			foreach (string line in lines)
			{
				string text = line.Split('#')[0];
				int eq = text.IndexOf('=');
				if (eq < 0)
					continue;
				ArrayList values = new ArrayList();
				foreach (string word in text.Substring(eq + 1).Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					double d;
					if (Double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
						values.Add(d);
				}
				box[text.Substring(0, eq).Trim().ToLowerInvariant()] = values.ToArray(typeof(double));
			}
			return box;
		}
	}
}
