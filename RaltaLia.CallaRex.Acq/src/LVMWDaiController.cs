/*
 * Keeps the settings for an acquisition device in local fields and turns them into commands queued
 * on an LVAcqMWDaiDataReceiver. Most Set* methods only store a value. The ADC gain, ADC source and
 * scope input setters also pass their value straight to the receiver. The Send* methods pack the
 * stored fields into a byte or int and queue it with AddCommand, and the Ask* and Poll methods
 * queue requests along with the expected reply length. Connect opens the port through an
 * AcqWrapped instance, and a connection loss reported by the receiver is raised again on
 * ConnectionLostWith9508.
 */
using System;
using RaltaLia.Acq;
using RaltaLia.LVMWDaiComm;

namespace RaltaLia.CallaRex.Acq
{
	public class LVMWDaiController : MarshalByRefObject, IMWDaiController
	{
		/// <summary>
		/// A source value equal to the matching constant makes SetADCnSource pass polarity true to
		/// the receiver; ADC1 and ADC2 share the value 48.
		/// </summary>
		public const byte ADC1_BIPOLAR = 48;
		public const byte ADC2_BIPOLAR = 48;
		public const byte ADC3_BIPOLAR = 80;
		public const byte ADC4_BIPOLAR = 32;

		public LVMWDaiAcqFactory mwDaiAcqFactory = null; 
		public ConnectEventHandler ConnectionLostWith9508;
		
		private LVMWDaiComm.AcqWrapped acq = null;
		private LVAcqMWDaiDataReceiver dataReceiver;
		
		/// <summary>
		/// Each control flag holds either 0 or its own bit (0x01 up to 0x20), so SendCtrlReg can
		/// add them without carries.
		/// </summary>
		private byte rfPower;
		private byte vcoModulation;
		private byte pinModulation;
		private byte vcoSource;
		private byte startScopeAcq;

		private byte gndIn4;
		private byte adc1Source;
		private byte adc1Filter;
		/// <summary>
		/// Gains start at 1, and that default is added into the ADC command bytes if the gain is
		/// never set.
		/// </summary>
		private byte adc1Gain = 1;
		private byte adc2Source;
		private byte adc2Filter;
		private byte adc2Gain = 1;
		private byte adc3Source;
		private byte adc3Filter;
		private byte adc3Gain = 1;
		private byte adc4Source;
		private byte adc4Filter;
		private byte adc4Gain = 1;
		
		private float thermistorValue;
		
		private byte scopeTrigLevel;
		private byte scopeTrigSource;
		/// <summary>
		/// The default of 1 is what SetScopeTrigSlope(0) stores.
		/// </summary>
		private byte scopeTrigSlope = 1;
		private byte scopeCh1Input;
		private byte scopeCh2Input;

		float powerMeterACGain;   // 0-1
		float powerMeterACFact = 1; // 0-1
		
		/// <summary>
		/// Set by SetADC3Source when ADC3 reads source 0x40, and read by SetScopeTrigLevel to keep
		/// channel 3 at positive polarity.
		/// </summary>
		bool useSWR = false;  

		public LVMWDaiController()
		{
			// The receiver is created and subscribed before the port object exists, so a loss
			// event can be forwarded from the start.
			dataReceiver = new LVAcqMWDaiDataReceiver();
			dataReceiver.ConnectionLost += new ConnectEventHandler(OnConnectionLost); 	   
			acq = LVMWDaiComm.AcqWrapped.CreateInstance();
		}

		public void Dispose()
		{}

		public bool Connected
		{
			get {return (dataReceiver.ConnectionState == ConnectState.Connected);}
		}
		
		public bool ConnectionLost
		{
			get {return (dataReceiver.ConnectionState == ConnectState.ConnectionLost);}
		}
		
		public bool IsConnected()
		{return ( Connected );}

		public void AddBuffer(LVAcqDataBuffer acqBuffer)
		{ dataReceiver.AddBuffer( acqBuffer ); }

		/// <summary>
		/// Returns without any error if already connected, if the port is busy, or if PortInitAcq
		/// returns 0, so callers must check Connected afterwards; only a successful init marks the
		/// receiver Connected.
		/// </summary>
		public void Connect()
		{
			if ( dataReceiver.ConnectionState == ConnectState.Connected)
				return;
					
			if ( acq.IsDaiBusy() )
				return;

			if ( acq.PortInitAcq() == 0)
				return;
			
			dataReceiver.ConnectionState = ConnectState.Connected;
		}
		
		public void Disconnect()
		{
			// Stop is called in the lost state too, so a dropped link still gets shut down.
			if ( Connected || ConnectionLost )
				dataReceiver.Stop();
		}
		
		public void SetRFPower(bool value)
		{
			rfPower = (byte)(value ? 0x01 : 0x00);
		}
		
		public void SetVcoModulation(bool value)
		{
			vcoModulation = (byte)(value ? 0x02 : 0x00);
		}
	
		public void SetPinModulation(bool value)
		{
			pinModulation = (byte)(value ? 0x04 : 0x00);
		}
		
		public void SetVCOSource(bool value)
		{
			vcoSource = (byte)(value ? 0x08 : 0x00);  // VCO source null for 4Ghz							
		}

		public void SetStartScopeAcq(bool value)
		{
			startScopeAcq = (byte)(value ? 0x10 : 0x00);			
		}

		public void SetGNDin4 ( bool value ) 
		{
			gndIn4 = ( byte ) ( value ? 0x20 : 0x00 );  // pour playfreq
		}

		public void SetADC1Gain ( byte value )
		{	
			adc1Gain = value;
			dataReceiver.SetGain(0, value);
		}
		
		public void SetADC1Source ( byte value )
		{
			adc1Source = value;
			// The receiver's channels are 0-based, so ADC1 is channel 0.
			bool polarity = ( value == ADC1_BIPOLAR );

            dataReceiver.SetPolarity( 0, polarity );
			dataReceiver.SetInputSource( 0, value );
		}

		public void SetADC1Filter(byte value)
		{ adc1Filter = value; }

		public void SetADC2Gain(byte value)
		{
			adc2Gain = value;
			dataReceiver.SetGain(1, value);			
		}

		public void SetADC2Source(byte value)
		{
			adc2Source = value;
			bool polarity = ( value == ADC2_BIPOLAR );
			dataReceiver.SetPolarity(1, polarity);
			dataReceiver.SetInputSource( 1, value );		
		}
	
		public void SetADC2Filter(byte value)
		{ adc2Filter = value; }

		public void SetADC3Gain(byte value)
		{
			adc3Gain = value;
			dataReceiver.SetGain(2, value);
		}
	
		public void SetADC3Source(byte value)
		{
			adc3Source = value;
			bool polarity = ( value == ADC3_BIPOLAR );	
			// Source 0x40 (64) is not ADC3_BIPOLAR (80), so this selection runs with polarity
			// false and sets useSWR.
			useSWR = ( value == 0x40 );
			dataReceiver.SetPolarity(2, polarity);
			dataReceiver.SetInputSource( 2, value );			
		}

		public void SetADC3Filter(byte value)
		{ adc3Filter = value; }
				
		public void SetADC4Gain(byte value)		
		{ 
			adc4Gain = value;	
			dataReceiver.SetGain(3, value);
		}

		public byte GetADC4Gain()
		{ return adc4Gain; }

		public void SetADC4Source(byte value)
		{
			adc4Source = value;
			bool polarity = ( value == ADC4_BIPOLAR );
			dataReceiver.SetPolarity(3, polarity);
			dataReceiver.SetInputSource( 3, value );			
		}

		public void SetADC4Filter(byte value)
		{ adc4Filter = value; }

		public void SetThermistorValue(float value)
		{ thermistorValue = value; }
		
		public void SetPowerMeterACGain ( float gain )
		{ powerMeterACGain = gain; }
		
		public float GetPowerMeterACGain ()
		{ return powerMeterACGain; }

		public void SetPowerMeterACFact ( float factor )
		{ powerMeterACFact = factor; }
		
		public float GetPowerMeterACFact ()
		{ return powerMeterACFact; }
		
		public void SetScopeCh1Input(int ch1)
		{
			// Scope inputs are stored 1-based and passed to the receiver 0-based; input 1 is
			// receiver channel 0.
			scopeCh1Input = ( byte )ch1;
			dataReceiver.SetScopeInput(0, scopeCh1Input - 1);
		}

		public void SetScopeCh2Input(int ch2)
		{	
			scopeCh2Input = ( byte )ch2;
			dataReceiver.SetScopeInput(1, scopeCh2Input - 1);
		}
		
		/// <summary>
		/// Reads scopeTrigSource, the scope inputs and useSWR, so set those (and the ADC3 source)
		/// before this, and call SendScopeTrig afterwards to send the result.
		/// </summary>
		public void SetScopeTrigLevel(float value)
		{
			const float NEGATIVE_SPAN = 1.7273437f;
			const float POSITIVE_SPAN = -1.5597656f;

			float gain = 1;
			bool polarity = true;  //positif

			switch (scopeTrigSource)
			{
				case 3:  // Ch1
					// The gain and polarity are the ones already given to the receiver for the ADC
					// that this scope input points at.
					gain = dataReceiver.GetGain(scopeCh1Input - 1);
					// Ch3 use SWR and polarity is forward.
					if ((scopeCh1Input != 3) || (!useSWR))
						polarity = dataReceiver.GetPolarity(scopeCh1Input - 1);
					break;

				case 4:  // Ch2
					gain = dataReceiver.GetGain(scopeCh2Input - 1);
					// Ch3 use SWR and polarity is forward.
					if ((scopeCh2Input != 3) || (!useSWR))
						polarity = dataReceiver.GetPolarity(scopeCh2Input - 1);
					break;

				default:  // Ext
					gain = 1;
					break;
			}

			// With positive polarity, value*gain maps linearly so that -1.5597656 gives 0 and
			// 1.7273437 gives 255, and results below 0 are clamped to 0.
			if(polarity) // 0-255
			{
				if (( 255 - 255 * ( NEGATIVE_SPAN - ( value * gain ) ) / ( NEGATIVE_SPAN - POSITIVE_SPAN ) ) < 0)
					scopeTrigLevel = 0;
				else
					scopeTrigLevel = ( byte )( 255 - 255 * ( NEGATIVE_SPAN - ( value * gain ) ) / ( NEGATIVE_SPAN - POSITIVE_SPAN ) );				
			}
			else // 0-255
			{
				// With negative polarity, 0 to 3.3 maps to 0 to 255; for example 1.65 at gain 1
				// gives 127.5, which truncates to 127.
				if ( value * gain / 3.3f * 255 < 0)			
					scopeTrigLevel = (byte)0;
				else
					scopeTrigLevel = (byte) ( value * gain / 3.3f * 255 );					
			}	
		}

		public void SetScopeTrigSlope(int value)
		{ scopeTrigSlope = ( byte ) ( ( value == 0 ) ? 0x01 : 0x00 ); }

		public void SetScopeTrigSource(int value)
		{ scopeTrigSource = ( byte )value; }

		public bool SendScopeTimeBase(int value)
		{ 
			// value/10/256 is computed in float; for example 25600 gives 10, then 4294967295/10
			// truncates to 429496729, and 2560 gives 4294967295, which unchecked becomes -1.
			int data = unchecked( ( int )( uint )( uint.MaxValue / ( double )( value / 10f / 256f ) ) ); 
			return dataReceiver.AddCommand( LVMWDaiCommand.SetScopeTB( data ) );
		}

		public bool SendScopeTrig()
		{
			// Sources 3 and 4 (the Ch1 and Ch2 cases in SetScopeTrigLevel) set bit 0x02 and
			// TrigHardware; for example source 3 with slope 0 sends 0x03.
			bool externTrig = ( ( scopeTrigSource == 3 ) || ( scopeTrigSource == 4 ) );
			byte data = ( byte ) ( ( ( externTrig ) ? 0x02 : 0x00 ) + scopeTrigSlope );
			dataReceiver.TrigHardware = externTrig;
			return dataReceiver.AddCommand( LVMWDaiCommand.SetScopeTrig( scopeTrigLevel, data ) );
		}

		// Send the channel and trigger sources
		public bool SendScopeSrc()
		{
			// Source 3 gives 0 and source 4 gives 1.
			byte scopeTrig = ( byte )( scopeTrigSource - 3 );
			return dataReceiver.AddCommand( LVMWDaiCommand.SetScopeSrc(scopeCh1Input, scopeCh2Input, scopeTrig));
		}

		public bool SendCtrlReg()
		{
			// Because + binds tighter than ^, the XOR applies to the whole sum, but with each flag
			// on its own bit it only flips bit 0; for example, RF power on plus VCO modulation
			// gives 0x03 ^ 0x01 = 0x02, so the RF bit goes out inverted.
			byte ctrlReg = ( byte ) ( gndIn4 + startScopeAcq + vcoSource + pinModulation + vcoModulation + rfPower ^ 0x01 );
			return dataReceiver.AddCommand( LVMWDaiCommand.SetCtrlReg( ctrlReg ) );
		}

		public bool SendADC1Command()
		{
			// Gain, source and filter are added, not ORed; for example gain 1 with source 48 and
			// filter 0 gives 49.
			byte adc1 = ( byte ) ( adc1Gain + adc1Source + adc1Filter );
			return dataReceiver.AddCommand( LVMWDaiCommand.SetADC1( adc1 ) );
		}

		public bool SendADC2Command()
		{
			byte adc2 = ( byte ) ( adc2Gain + adc2Source + adc2Filter );
			return dataReceiver.AddCommand( LVMWDaiCommand.SetADC2( adc2 ) );
		}

		public bool SendADC3Command()
		{
			byte adc3 = ( byte ) ( adc3Gain + adc3Source + adc3Filter );
			return dataReceiver.AddCommand( LVMWDaiCommand.SetADC3( adc3 ) );
		}

		public bool SendADC4Command()
		{
			byte adc4 = ( byte ) ( adc4Source + adc4Filter + adc4Gain );
			return dataReceiver.AddCommand( LVMWDaiCommand.SetADC4( adc4 ) );
		}

		public void SendThermistorValue()
		{ }

		public bool SendACSource()
		{
			// The product is truncated to an int; for example gain 0.5 with factor 1 gives 511.
			int data = ( int ) ( powerMeterACGain * powerMeterACFact*1023 );
			return dataReceiver.AddCommand( LVMWDaiCommand.SetACSource( data ) );	
		}

		public bool SendToDAC(byte[] data, int nbrBytes, int addr)
		{	return dataReceiver.AddCommand ( LVMWDaiCommand.SendToDAC( data, nbrBytes, addr ) );	}

		/// <summary>
		/// The second argument is the reply length the receiver waits for; results are read back
		/// through the receiver, as GetFirmwareRevision does.
		/// </summary>
		public bool AskPowerMeterData()
		{ return dataReceiver.AddCommand( LVMWDaiCommand.PowerMeter(), (int)LVMWDaiCommand.CommandReturnLength.PowerMeter ); }

		public bool AskAmmeterData()
		{ return dataReceiver.AddCommand( LVMWDaiCommand.Ammeter(), (int)LVMWDaiCommand.CommandReturnLength.Ammeter ); }
		
		public bool AskSWRMeterData()
		{ return dataReceiver.AddCommand( LVMWDaiCommand.SWRMeter(), (int)LVMWDaiCommand.CommandReturnLength.SWRMeter ); }
		
		public bool AskVoltmeterData()
		{ return dataReceiver.AddCommand( LVMWDaiCommand.VoltMeter(), (int)LVMWDaiCommand.CommandReturnLength.VoltMeter ); }

		public bool AskScopeData()
		{ return dataReceiver.AddCommand( LVMWDaiCommand.RequestRAM(), (int)LVMWDaiCommand.CommandReturnLength.RequestRAM); }

		public bool AskFirmwareRevision()
		{ return dataReceiver.AddCommand( LVMWDaiCommand.Firmware(), (int)LVMWDaiCommand.CommandReturnLength.Firmware ); }

		public bool AskSWRFilterOut()
		{ return dataReceiver.AddCommand( LVMWDaiCommand.SWRFilterOut(), (int)LVMWDaiCommand.CommandReturnLength.RequestSWRFilterOut ); }

		public bool SendVCOFreq(float data)
		{
			return dataReceiver.AddCommand(LVMWDaiCommand.SetVCOFreq(data));
		}

		//To read the A2D voltmeter freq ( VCO freq )
		public bool AskFreq()
		{
			return dataReceiver.AddCommand(LVMWDaiCommand.AskFreq(), (int)LVMWDaiCommand.CommandReturnLength.RequestVCOFreq);
		}

		public bool SendSWRCF(float data)
		{
			return dataReceiver.AddCommand(LVMWDaiCommand.SetSWRCF(data));
		}

		/// <summary>
		/// Fills model and revNumber from the receiver; AskFirmwareRevision is the call that queues
		/// the firmware request.
		/// </summary>
		public void GetFirmwareRevision(ref int model, ref int revNumber)
		{ dataReceiver.GetFirmwareRevision(ref model, ref revNumber); }

		public bool PollScopeAcq()
		{ return dataReceiver.AddCommand( LVMWDaiCommand.PollScopeAcq(), (int)LVMWDaiCommand.CommandReturnLength.PollScopeAcq ); }
		
		// DAS dependant
		public void SetAmpli60dB(bool value)
		{ dataReceiver.Ampli60dB = value; }

		public bool GetAmpli60dB()
		{ return dataReceiver.Ampli60dB; }

		/// <summary>
		/// StopAcquisition suspends the receiver, while Disconnect calls Stop.
		/// </summary>
		public void StartAcquisition()
		{ dataReceiver.Start(); }

		public void StopAcquisition()
		{ dataReceiver.Suspend(); }
	
		public void RemoveBuffer( LVAcqDataBuffer buffer ) 
		{}

		public void KillAcquisition() 
		{}
		public void SetParameterInfoProvider( IHardwareParameterInfoProvider infoProvider )
		{}

		/// <summary>
		/// Raised again with this controller as the sender and a new ConnectionLost argument,
		/// whatever args held; nothing is raised if no handler is attached.
		/// </summary>
		private void OnConnectionLost ( object sender , ConnectEventArgs args ) 
		{
			if ( this.ConnectionLostWith9508 != null ) 
				ConnectionLostWith9508(this, new ConnectEventArgs( ConnectState.ConnectionLost)); 			
		}
	}
}
