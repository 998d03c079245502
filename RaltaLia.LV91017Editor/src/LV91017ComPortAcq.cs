/*
 * Wraps a SerialPort as an I91017Acq byte channel. Port settings live in protected fields that the
 * properties change freely. They reach the port only when InitializeAcq copies them across and
 * opens it, so they must be set first. Write sends a whole buffer after dropping any unsent
 * output. Read collects one reply by blocking for a first byte, then polling until the line stays
 * quiet. FinalizeAcq closes the port.
 */
using System.Collections;
using System.IO.Ports;
using System.Threading;

namespace RaltaLia.LV91017Editor
{
    public class LV91017ComPortAcq : I91017Acq
    {
        /// <summary>
        /// Created once in the constructor and reused afterwards; later property changes do not
        /// reach it until InitializeAcq runs.
        /// </summary>
        protected SerialPort port;

        protected string comPort = "COM1";
        protected int baudRate   = 19200;
        protected Parity parity;
        protected int dataBits   = 8;
        protected StopBits stopBits = StopBits.One;
        protected bool dtr;
        protected bool rts       = true;
        protected int readTimeOut  = 10000;
        protected int writeTimeOut = 10000;
  
        public LV91017ComPortAcq()
        {
			// Builds the port from the field defaults (COM1, 19200 baud, Parity.None, 8 data bits,
			// one stop bit); nothing is opened here.
			port = new SerialPort(comPort, baudRate, parity, dataBits, stopBits); 
			port.DtrEnable = DTR;
			port.RtsEnable = RTS;
			port.ReadTimeout = readTimeOut;
			port.WriteTimeout = writeTimeOut;
        }

        public string ComPort
        {
            get
            {
                return comPort;
            }

            set
            {
                comPort = value;
            }
        }
  
        public int BaudRate
        {
            get
            {
                return baudRate;
            }

            set
            {
                baudRate = value;
            }
        }

        public Parity Parity
        {
            get
            {
                return parity;
            }

            set
            {
                parity = value;
            }
        }

        public int DataBits
        {
            get
            {
                return dataBits;
            }
            set
            {
                dataBits = value;
            }
        }

        public StopBits StopBits
        {
            get
            {
                return stopBits;
            }

            set
            {
                stopBits = value;
            }
        }

        public bool DTR
        {
            get
            {
                return dtr;
            }

            set
            {
                dtr = value;
            }
        }

        public bool RTS
        {
            get
            {
                return rts;
            }

            set
            {
                rts = value;
            }
        }

        public int ReadTimeOut
        {
            get
            {
                return readTimeOut;
            }
            set
            {
                readTimeOut = value;
            }
        }

        public int WriteTimeOut
        {
            get
            {
                return writeTimeOut;
            }

            set
            {
                writeTimeOut = value;
            }
        }

		#region I91017Acq Members

		public void InitializeAcq()
		{
			// Every stored setting is copied onto the port before Open, so values changed through
			// the properties after construction apply to this connection.
			port.PortName = comPort;
			port.BaudRate = baudRate;
			port.Parity = parity;
			port.DataBits = dataBits;
			port.StopBits = stopBits;
			port.DtrEnable = dtr;
			port.RtsEnable = rts;
			port.ReadTimeout = readTimeOut;
			port.WriteTimeout = writeTimeOut;
			port.Open();
		}

		public void FinalizeAcq()
		{
			port.Close();
		}

		public void Write(byte[] data)
		{
			try
			{
				// Drops bytes still queued from an earlier write so only this buffer goes out.
				port.DiscardOutBuffer();
				port.Write(data, 0, data.Length);
			}
			catch    // temporary fix for execption on waiting wn Write
			{
			}
		}		
  
		public byte[] Read()
		{
			// Uses a 20 ms poll interval, the same value Download computes for 19200 baud.
			return Read(20);
		}

		public byte[] Read(int wait)
		{
			ArrayList  dataRead;
			byte       data;
			int        i = 0;

			dataRead = new ArrayList();

			try
			{
				// Clears stale input, so the reply starts fresh; ReadByte then blocks up to
				// ReadTimeout for its first byte.
				port.DiscardInBuffer();
				data = (byte)port.ReadByte();
				dataRead.Add(data);

				// wait until device stops sending data
				while (i < 2)
				{
					// Gives the device one interval to send more before BytesToRead is checked.
					Thread.Sleep(wait);

					while (port.BytesToRead > 0)
					{
						// Any new byte restarts the quiet count, so the loop ends only after two
						// consecutive waits with nothing to read; with wait 20 that is at least 40
						// ms of silence after the last byte.
						i = 0;
						data = (byte)port.ReadByte();
						dataRead.Add(data);
					}

					i++;
				}
			}
			catch    // temporary fix for execption on waiting wn Read
			{
				;
			}

			// Converts the collected boxed bytes to a byte[] in arrival order.
			return (byte[])dataRead.ToArray(typeof(byte));
		}
		#endregion

		/// <summary>
		/// Lists the port names the system reports; Initialize uses them to fill the chooser before
		/// a port is picked.
		/// </summary>
		public static string[] SerialPortNames
		{
			get
			{
				return SerialPort.GetPortNames();
			}
		}
    }
}
