/*
 * Runs a background thread that sends queued command frames to a measurement box one at a time and
 * turns each reply into float readings. Callers queue frames with AddCommand, giving the number of
 * reply bytes each frame expects. Process reads each reply, scales it with the gain, polarity,
 * source and scope-input settings made through the setters, and writes the float bytes to every
 * output buffer registered for that data type. Process also calls AddCommand, to re-queue scope
 * polls until a capture is ready and then queue the RAM read, so the queue is shared under
 * thisLock. Nothing is sent before Start; a busy timeout or a failed read sets ConnectionState to
 * Lost and ends the thread.
 */
using System;
using System.IO;
using System.Timers;
using System.Threading;
using System.Collections;
using System.Runtime.Remoting.Messaging;
using RaltaLia.Acq;
using RaltaLia.LVMWDaiComm;

namespace RaltaLia.CallaRex.Acq
{
	/// <summary>
	/// Summary description for LVAcqDataReceiver.
	/// </summary>
	public class LVAcqMWDaiDataReceiver
	{
		/// <summary>
		/// Holds the output buffers; WriteBuffer looks them up by data type.
		/// </summary>
		protected LVAcqDataVirtualBuffer virtualBuffer;
		/// <summary>
		/// Process casts each read's integer result to this type; a result of 0 is ConnectionError
		/// and ends acquisition.
		/// </summary>
		public enum ErrorCode {ConnectionError=0, None};


		/// <summary>
		/// Invoked by the ConnectionState setter, which Process calls on its own thread, so
		/// handlers run on that thread.
		/// </summary>
		public ConnectEventHandler ConnectionLost;

		private Thread              threadProcess;
		private ConnectState        connectionState;
		private bool                trigHardware;
		private bool                ampli60dB;
		private bool                acqOn = false;

		/// <summary>
		/// Parallel queues: index i of commandsReturnLength is the reply byte count for frame i of
		/// commands, and both change only under thisLock.
		/// </summary>
		private ArrayList commands = new ArrayList();
		private ArrayList commandsReturnLength = new ArrayList();

		/// <summary>
		/// Both stay -1 until Process handles a Firmware reply.
		/// </summary>
		private int  model = -1;
		private int  revNumber = -1;
		/// <summary>
		/// Divisor applied to scope samples of each input, set through SetGain.
		/// </summary>
		private float[] inputGain = new float[4];
		private int[] scopeInput = new int[2];
		// Log
		private StreamWriter logFile;
		private int          logIndex;
		private bool         logCommand = false;

		// Use to to protect commands list from multiple access.
		private Object       thisLock = new Object();

		/// <summary>
		/// One factor for all inputs, used by power meter and scope scaling.
		/// </summary>
		private float adcGain = 0.966f;
		private const float ADC_GAIN = 0.966f;
		private const float ADC_MAX_V = 3f;
		private const byte  ADC_OFFSET = 0x80;
		/// <summary>
		/// Per scope channel, subtracted from each raw sample byte: 0x80 when the shown input's
		/// polarity is true, else 0.
		/// </summary>
		private byte[] scopeInputOffset = new byte[2];
		private bool[] inputPolarity = new bool[4];
		private byte[] inputSource = {0x00, 0x00, 0x40, 0x30};
		private const int NBR_ACQ_POINTS = 512;
		// Voltmetre et Ampremetre peuvent partager le meme buffer
		private byte[] amVoltmeterBuffer = new byte[8];

		/// <summary>
		/// Constructeur.
		/// </summary>
		public LVAcqMWDaiDataReceiver ()
		{
			// The thread is only created here; Start runs it.
			virtualBuffer = new LVAcqDataVirtualBuffer ();
			threadProcess = new Thread (new ThreadStart (Process));
			threadProcess.Name = "LVAcqMWDAIDataReceiver";

			commands.Clear ();
			commandsReturnLength.Clear ();
			for (int i=0; i< inputGain.GetLength(0); i++)
			{
				inputGain[i]=1;
			}
			scopeInput[0] = 0;
			scopeInput[1] = 0;
		}

		/// <summary>
		/// Destructeur
		/// </summary>
		virtual public void Dispose ()
		{
		}

		/// <summary>
		/// On ajout le buffer acqBuffer a la liste de buffer.
		/// </summary>
		public void AddBuffer (LVAcqDataBuffer acqBuffer)
		{
			virtualBuffer.AddBuffer (acqBuffer);
		}

		/// <summary>
		/// On enleve le buffer de la liste.
		/// </summary>
		public void RemoveBuffer (LVAcqDataBuffer acqBuffer)
		{
			virtualBuffer.RemoveBuffer (acqBuffer);
		}

		/// <summary>
		/// Demarre l'acquisition de donnees.
		/// </summary>
		public void Resume ()
		{
		}

		/// <summary>
		/// Demarrer l'acquisition.
		/// </summary>
		public void Start ()
		{
			acqOn = true;
			// A thread that has ended (Stop, or a lost connection) cannot start again: a new one
			// takes its place.
			if ((threadProcess.ThreadState & ThreadState.Stopped) != 0)
			{
				threadProcess = new Thread (new ThreadStart (Process));
				threadProcess.Name = "LVAcqMWDAIDataReceiver";
			}
			// A thread already running is left alone, so a second Start does not start another;
			// background so it does not keep the process alive.
			if (threadProcess.ThreadState == ThreadState.Unstarted)
			{
				threadProcess.IsBackground = true;
				threadProcess.Start ();
			}
		}

		/// <summary>
		/// Termine l'acquisition.
		/// </summary>
		public void Stop ()
		{
			acqOn = false;
			// Spins until Process sees acqOn false after its current pass; returns at once if the
			// thread never started.
			do {} while (threadProcess.IsAlive);
		}

		/// <summary>
		/// Pause l'acquisition des donnees.
		/// </summary>
		public void Suspend ()
		{
		}

		/// <summary>
		/// Ajoute une commande dans la liste.
		/// </summary>
		public bool AddCommand (byte[] command, int length = 0)
		{
			// Locked because Process also calls AddCommand and dequeues from the same lists.
			lock (thisLock)
			{
				// If this command is a scan then ignore new scan command.
				if (commands.Count>0)
				{
					// Refused when the last queued frame is PollScopeAcq and the new one is
					// SetCtrlReg with bit 0x10 of its data byte (index 3) set.
					if (((byte[])commands[commands.Count-1])[1]==(byte)LVMWDaiCommand.Commands.PollScopeAcq && command[1]==(byte)LVMWDaiCommand.Commands.SetCtrlReg && (command[3]&0x10)!=0)
					{
						return false;
					}
				}
				// Compared by content, since the factories return a new array each call; a frame
				// already waiting anywhere in the queue is refused.
				for (int i=0; i<commands.Count; i++)
				{
					if (IsEqual((byte[])commands[i], command))
					{
						return false;
					}
				}
				commands.Add (command);
				commandsReturnLength.Add (length);
				return true;
			}
		}

		/// <summary>
		/// Retourne la version du micrologiciel casse.
		/// </summary>
		/// <param name="_model">Modele (420, 400, 150, 120, 100, 90).</param>
		/// <param name="_revNumber">Revision (1, 2, 3, 4, 5, ...).</param>
		public void GetFirmwareRevision (ref int _model, ref int _revNumber)
		{
			_model     = model;
			_revNumber = revNumber;
		}

		/// <summary>
		/// Programme le gain des amplificateurs.
		/// </summary>
		/// <param name="input">Input to set (0..3).</param>
		/// <param name="gain">Gain  (1=x1, 2=x10, 4=x100).</param>
		public void SetGain (int input, byte gain)
		{
			// Codes other than 1, 2 and 4 change nothing. Example: SetGain(2, 4) with Ampli60dB on
			// gives inputGain[2] = 100000 and adcGain = 1; the latest call sets adcGain for all
			// inputs.
			switch (gain)
			{
				case 1:
					inputGain[input] = (input==2 && ampli60dB ? 1000  : 1);
					adcGain = ADC_GAIN;
					break;

				case 2:
					inputGain[input] = (input==2 && ampli60dB ? 10000 : 10);
					adcGain = 1;
					break;

				case 4:
					inputGain[input] = (input==2 && ampli60dB ? 100000 : 100);
					adcGain = 1;
					break;
			}
		}

		/// <summary>
		/// Retourne le gain de l'amplificateur.
		/// </summary>
		/// <returns>Gain</returns>
		public float GetGain (int input)
		{
			if (input >= 0 && input < 4)
			{
				return inputGain[input];
			}
			return 1;
		}

		/// <summary>
		/// Programme la polarite d'un canal.
		/// </summary>
		public void SetPolarity (int input, bool polarity)
		{
			if (input >= 0 && input < 4)
			{
				inputPolarity[input]=polarity;
			}
			// Updates the offset of scope channel 0 if it shows this input, otherwise that of
			// channel 1 if it does.
			if (scopeInput[0]==input)
			{
				scopeInputOffset[0] = (polarity?ADC_OFFSET:(byte)0);
			}
			else if (scopeInput[1]==input)
			{
				scopeInputOffset[1] = (polarity?ADC_OFFSET:(byte)0);
			}
		}

		/// <summary>
		/// Get input polarity.
		/// </summary>
		/// <returns>Input polarity.</returns>
		public bool GetPolarity (int input)
		{
			if (input >= 0 && input < 4)
			{
				return inputPolarity[input];
			}
			return true;
		}

		/// <summary>
		/// Programme la source d'un canal.
		/// </summary>
		public void SetInputSource (int input, byte source)
		{
			if (input >= 0 && input < 4)
			{
				inputSource[input]=source;
			}
		}

		/// <summary>
		/// Programme l'entree du scope.
		/// </summary>
		/// <param name="canal">Canal a programmer (0 ou 1).</param>
		/// <param name="input">Input (0,1,2,3).</param>
		public void SetScopeInput (int canal, int input)
		{
			if (input >= 0 && input < 4 && canal >= 0 && canal <2)
			{
				scopeInput[canal]=input;
				// Switching a channel takes the new input's polarity offset at once.
				scopeInputOffset[canal] = (inputPolarity[input]?ADC_OFFSET:(byte)0);
			}
		}

		/// <summary>
		/// Activation ou non du trigger hardware.
		/// </summary>
		public bool TrigHardware
		{
			set {trigHardware = value;}
		}

		/// <summary>
		/// Activation ou non de l'amplificateur 60dB.
		/// </summary>
		public bool Ampli60dB
		{
			set {ampli60dB = value;}
			get {return ampli60dB;}
		}

		public ConnectState ConnectionState
		{
			get 
			{
				return connectionState;
			}

			set
			{
				connectionState = value;
				// Raised on every set to Lost, even if already Lost.
				if (connectionState==ConnectState.Lost)
				{
					if (ConnectionLost!=null)
					{
						ConnectionLost (this, new ConnectEventArgs (ConnectState.Lost));
					}
				}
			}
		}


		/// <summary>
		/// Process - Thread principal de communication.
		/// </summary>
		private void Process ()
		{
			int busyCpt = 0;
			// Use to convert 2Bytes in float.
			float[] floatTempbuffer = new float[2];
			// Fits the 1024-byte RAM reply; a 512-byte hardware-trigger reply fills only the first
			// half.
			byte[]  tempbuffer    = new byte[1024];
			byte[]  firmwareReply    = new byte[6];
			byte[] readback = new byte[4];
			int     readBufferLength  = 0;
			// Code byte (index 1) of the last frame sent; it selects the array the reply is read
			// into.
			int     previousCommand   = -1;
			ErrorCode returnCode = ErrorCode.None;
			byte[] previousCommandBytes = null;
			AcqWrapped aw = AcqWrapped.CreateInstance();

			if (logCommand)
			{
				StartLog ();
			}

			while (acqOn)
			{
				// More than 5 consecutive busy polls (about 50 ms with the sleep) are treated as a
				// lost connection; a pass that finds the box free starts the count again.
				if (aw.IsDaiBusy ())
				{
					busyCpt++;
				}
				else if (readBufferLength>0)
				{
					busyCpt = 0;
					// Poll reply: byte 2 of readback decides whether a RAM request or another poll
					// is offered to the queue.
					if (previousCommand==(int)LVMWDaiCommand.Commands.PollScopeAcq)
					{
						returnCode = (ErrorCode)aw.ReadBufferAcq (readBufferLength, readback);
						if (readback[2]!=0x00)
						{
							if (trigHardware)
							{
								// With hardware trigger the RAM reply is read as 512 bytes, 256
								// per channel, instead of 1024.
								AddCommand (LVMWDaiCommand.RequestRAM(), NBR_ACQ_POINTS);
							}
							else
							{
								AddCommand (LVMWDaiCommand.RequestRAM(), (int)LVMWDaiCommand.CommandReturnLength.RequestRAM);
							}
						}
						else
						{
							AddCommand (LVMWDaiCommand.PollScopeAcq(), (int)LVMWDaiCommand.CommandReturnLength.PollScopeAcq);
						}
					}
					else if (previousCommand == (int)LVMWDaiCommand.Commands.RequestRAM)
					{
						returnCode = (ErrorCode)aw.ReadBufferAcq (readBufferLength, tempbuffer);
					}
					else if (previousCommand == (int)LVMWDaiCommand.Commands.RequestFirmware)
					{
						returnCode = (ErrorCode)aw.ReadBufferAcq (readBufferLength, firmwareReply);
					}
					else
					{
						returnCode = (ErrorCode)aw.ReadDataAcq (readBufferLength, floatTempbuffer);
					}
					// Cleared so the next free pass sends the next queued command.
					readBufferLength = 0;
					// Conversion is chosen by comparing the whole sent frame; a frame matching no
					// branch, such as a poll, transfers nothing.
					if (IsEqual (previousCommandBytes, LVMWDaiCommand.PowerMeter()))
					{
						// Raw 2048 gives 3 * 2048 / 4096 = 1.5 V, times adcGain 0.966 after a
						// gain-1 SetGain, about 1.449.
						TransferData (ADC_MAX_V * floatTempbuffer[0] / 4096 * adcGain, LVAcqDataType.POWERMETER);
					}
					else if (IsEqual (previousCommandBytes, LVMWDaiCommand.SWRFilterOut()))
					{
						float[] swrFilterOut = new float[2];
						swrFilterOut[0] = floatTempbuffer[0];
						swrFilterOut[1] = floatTempbuffer[1];
						TransferData (swrFilterOut, LVAcqDataType.SWRFILTEROUT);
					}
					else if (IsEqual (previousCommandBytes, LVMWDaiCommand.Ammeter()))
					{
						// Only stored; it reaches the buffers with the next voltmeter reading.
						TransferAmmeter (ADC_MAX_V * floatTempbuffer[0] / 4096);
					}
					else if (IsEqual (previousCommandBytes, LVMWDaiCommand.VoltMeter()))
					{
						TransferVoltmeter (ADC_MAX_V * floatTempbuffer[0] / 4096);
					}
					else if (IsEqual (previousCommandBytes, LVMWDaiCommand.RequestRAM()))
					{
						// Channel 0 goes from index 0 and channel 1 from index 512, the 1024
						// floats TransferScope writes.
						float[] floatTempbufferScope = new float[1024];
						int nbrSample = NBR_ACQ_POINTS;
						float[] voltmeterOffset = { 0, 0};
						float[] gainADC = { adcGain, adcGain};
						// Compute additional gain if needed
						for (int i=0; i<2; i++)
						{
							// Scope inputs 0 and 1 with source 0 are scaled by 1 instead of
							// adcGain.
							if (scopeInput[i]==0 || scopeInput[i]==1)
							{
								if (inputSource [scopeInput[i]]==0)
								{
									gainADC[i] = 1f;
								}
							}
						}

						for (int i=0; i<2; i++)
						{
							// Input 2 with source 0x40 is shifted down by half the ADC range, 1.5
							// V.
							if (scopeInput[i]==2 && inputSource [scopeInput[i]]==0x40)
							{
								voltmeterOffset[i] = ADC_MAX_V / 2f; 
							}
						}

						// The 256 samples per channel fill indices 0-255 and 512-767; the rest
						// stays 0.
						if (trigHardware)
						{
							// compute velue for first ADC channel
							for (int i = 0; i < NBR_ACQ_POINTS / 2; i++)
							{
								// Example: raw 192 with offset 0x80 gives (192 - 128) / 256 * 3 =
								// 0.75 V; with inputGain 10 and gainADC 1 that stores 0.075.
								floatTempbufferScope[i] = (((((int)tempbuffer[i] - scopeInputOffset[0]) / 256f) * ADC_MAX_V) - voltmeterOffset[0]) / inputGain[scopeInput[0]] * gainADC[0];
							}
							// compute value for second ADC channel
							for (int i = 0; i < NBR_ACQ_POINTS / 2; i++)
							{
								floatTempbufferScope[i + NBR_ACQ_POINTS] = (((((int)tempbuffer[i + NBR_ACQ_POINTS / 2] - scopeInputOffset[1]) / 256f) * ADC_MAX_V) - voltmeterOffset[1]) / inputGain[scopeInput[1]] * gainADC[1];
							}
						}
						else
						{
							// compute velue for first ADC channel
							for (int i = 0; i < nbrSample; i++)
							{
								floatTempbufferScope[i] = (((((int)tempbuffer[i] - scopeInputOffset[0]) / 256f) * ADC_MAX_V) - voltmeterOffset[0]) / inputGain[scopeInput[0]] * gainADC[0];
							}
							// compute value for second ADC channel
							for (int i = 0; i < nbrSample; i++)
							{
								// In the 1024-byte reply channel 1 starts at byte 512 (1024 -
								// nbrSample).
								floatTempbufferScope[i + nbrSample] = (((((int)tempbuffer[i + 1024 - nbrSample] - scopeInputOffset[1]) / 256f) * ADC_MAX_V) - voltmeterOffset[1]) / inputGain[scopeInput[1]] * gainADC[1];
							}
						}
						TransferScope (floatTempbufferScope, LVAcqDataType.SCOPE);
					}
					else if (IsEqual (previousCommandBytes, LVMWDaiCommand.AskFreq()))
					{
						TransferData (floatTempbuffer[0] * 0.000512f, LVAcqDataType.ASK_FREQ);
					}
					else if (IsEqual (previousCommandBytes, LVMWDaiCommand.Firmware()))
					{
						// Model is little-endian in bytes 3 and 4: 0xA4 and 0x01 give 164 + 256 =
						// 420; revision is byte 2.
						model = (int)firmwareReply[3] + (int)firmwareReply[4] * 256;
						revNumber = (int)firmwareReply[2];
					}
				}
				else
				{
					// Runs only when the box is free and no reply is pending, so at most one
					// command is in flight.
					busyCpt = 0;
					lock (thisLock)
					{
						if (commands.Count>0)
						{
							previousCommand = (int)((byte[])(commands[0]))[1];
							aw.WriteDataAcq ((byte[])(commands[0]), ((byte[])(commands[0])).GetLength(0));
							previousCommandBytes = (byte[])(commands[0]);
							if (logCommand)
							{
								LogCommand ((byte[])(commands[0]));
							}
							commands.RemoveAt(0);
							// commandsReturnLength still holds the matching length at index 0; a
							// length of 0 lets the next free pass send the following frame.
							readBufferLength = (int)commandsReturnLength[0];
							commandsReturnLength.RemoveAt(0);
						}
					}
				}

				// The sleep is skipped; ConnectionLost handlers run here, and the loop ends at its
				// next check.
				if ((int)returnCode == (int)ErrorCode.ConnectionError ||
				   busyCpt > 5)
				{
					ConnectionState = ConnectState.Lost;
					acqOn = false;
				}
				else
				{
					Thread.Sleep (10);
				}
			}

			if (logCommand)
			{
				StopLog ();
			}
		}


		/*********************************************
		 * 
		 * Gestion Log
		 * 
		 *********************************************/
		private void StartLog ()
		{
			// Created in the current directory, replacing any earlier log.
			string fileName = Directory.GetCurrentDirectory ()+ "\\logMW.txt";
			logFile = new StreamWriter (fileName);
			logIndex = 0;
		}

		private void LogCommand (byte[] cmd)
		{
			// Don't log frequency and SWR filter requests.
			if (cmd[1] != (int)LVMWDaiCommand.Commands.RequestVCOFreq &&
				cmd[1] != (int)LVMWDaiCommand.Commands.RequestSWRFilterOut)
			{
				logFile.Write ("Command " + logIndex.ToString () + ": ");
				for (int i=0; i<cmd.Length; i++)
				{
					logFile.Write (cmd[i].ToString () + " ");
				}
				logFile.WriteLine ();
			}
			// Counts skipped frames too, so log numbers count every command sent.
			logIndex++;
		}

		private void StopLog ()
		{
			logFile.Close ();
		}


		/// <summary>
		/// Copies the float's four bytes in machine memory order; readers of the buffers must
		/// decode in the same order.
		/// </summary>
		private void TransferData (float data, LVAcqDataType type)
		{
			byte[] tempbuffer = new byte[4];
			int index = 0;

			unsafe
			{
				byte* ptr = (byte*)&data;
				tempbuffer[index++] = *ptr++;
				tempbuffer[index++] = *ptr++;
				tempbuffer[index++] = *ptr++;
				tempbuffer[index++] = *ptr++;
			}
			WriteBuffer (tempbuffer, type);
		}

		private void TransferData (float[] data, LVAcqDataType type)
		{
			int length = data.GetLength (0);
			byte[] tempbuffer = new byte[length * 4];
			int index = 0;

			for (int i=0; i<length; i++)
			{
				unsafe
				{
					float d = data[i];
					byte* ptr = (byte*)&d;
					tempbuffer[index++] = *ptr++;
					tempbuffer[index++] = *ptr++;
					tempbuffer[index++] = *ptr++;
					tempbuffer[index++] = *ptr++;
				}
			}
			WriteBuffer (tempbuffer, type);
		}

		private void TransferAmmeter (float data)
		{
			unsafe
			{
				byte* ptr = (byte*)&data;
				amVoltmeterBuffer[0] = *ptr++;
				amVoltmeterBuffer[1] = *ptr++;
				amVoltmeterBuffer[2] = *ptr++;
				amVoltmeterBuffer[3] = *ptr++;
			}
		}

		private void TransferVoltmeter (float data)
		{
			LVAcqDataType type = LVAcqDataType.VOLTMETER;

			unsafe
			{
				byte* ptr = (byte*)&data;
				amVoltmeterBuffer[4] = *ptr++;
				amVoltmeterBuffer[5] = *ptr++;
				amVoltmeterBuffer[6] = *ptr++;
				amVoltmeterBuffer[7] = *ptr++;
			}
			// Writes all 8 bytes: the latest ammeter value, then this voltmeter value, as one
			// VOLTMETER record.
			WriteBuffer (amVoltmeterBuffer, type);
		}

		private void TransferScope (float[] data, LVAcqDataType type)
		{
			// 1024 floats of 4 bytes: 4096 bytes per scope record.
			byte[] tempbuffer = new byte[NBR_ACQ_POINTS * 2 * 4];
			int    offset = 0;

			for (int i = 0; i < NBR_ACQ_POINTS * 2; i++)
			{
				unsafe
				{
					float d = data[i];
					byte* ptr = (byte*)&d;
					tempbuffer[offset++] = *ptr++;
					tempbuffer[offset++] = *ptr++;
					tempbuffer[offset++] = *ptr++;
					tempbuffer[offset++] = *ptr++;
				}
			}

			WriteBuffer (tempbuffer, type);
		}

		private void WriteBuffer (byte[] tempbuffer, LVAcqDataType dataType)
		{
			// Each buffer for this type gets the same bytes; if FindBuffers returns null the
			// reading is dropped.
			ArrayList buffers = virtualBuffer.FindBuffers ((int)dataType);
			if (buffers != null)
			{
				for (int i = 0; i < buffers.Count; i++)
				{
					// Ecriture dans le buffer.
					((LVAcqDataBuffer)buffers[i]).Write (tempbuffer, 0, tempbuffer.Length);
				}
			}
		}


		/// <summary>
		/// True only for two non-null arrays of the same length and bytes, so a null
		/// previousCommandBytes before the first send matches nothing.
		/// </summary>
		private bool IsEqual (byte[] a, byte[] b)
		{
			bool ret = false;

			if (a!=null && b!=null && a.GetLength(0)==b.GetLength(0))
			{
				for (int i=0; i<a.GetLength(0); i++)
				{
					if (a[i]!=b[i])
					{
						return ret;
					}
				}
				ret = true;
			}
			return ret;
		}
	}
}
