using RaltaLia.AcqInterfaces;

namespace RaltaLia.Acq
{
	/// <summary>
	/// Controller of the microwave acquisition box (DAI): the Set methods store a value, the Send
	/// methods queue the command frame, the Ask methods queue a request whose reply comes back
	/// as a record.
	/// </summary>
	public interface IMWDaiController : IController, IBufferController, IIo
	{
		/// <summary>True while the box is connected.</summary>
		bool IsConnected();
		/// <summary>Stops the link with the box.</summary>
		void Disconnect();

		/// <summary>RF power of the source.</summary>
		void SetRFPower(bool value);
		/// <summary>VCO modulation.</summary>
		void SetVcoModulation(bool value);
		/// <summary>PIN diode modulation.</summary>
		void SetPinModulation(bool value);
		/// <summary>VCO source.</summary>
		void SetVCOSource(bool value);
		/// <summary>Start of a scope capture.</summary>
		void SetStartScopeAcq(bool value);
		/// <summary>Input 4 to ground.</summary>
		void SetGNDin4(bool value);
		/// <summary>Sends the control register.</summary>
		bool SendCtrlReg();

		/// <summary>Gain of input 1 (1 = x1, 2 = x10, 4 = x100).</summary>
		void SetADC1Gain(byte value);
		/// <summary>Source of input 1.</summary>
		void SetADC1Source(byte value);
		/// <summary>Filter of input 1.</summary>
		void SetADC1Filter(byte value);
		/// <summary>Gain of input 2.</summary>
		void SetADC2Gain(byte value);
		/// <summary>Source of input 2.</summary>
		void SetADC2Source(byte value);
		/// <summary>Filter of input 2.</summary>
		void SetADC2Filter(byte value);
		/// <summary>Gain of input 3.</summary>
		void SetADC3Gain(byte value);
		/// <summary>Source of input 3.</summary>
		void SetADC3Source(byte value);
		/// <summary>Filter of input 3.</summary>
		void SetADC3Filter(byte value);
		/// <summary>Gain of input 4.</summary>
		void SetADC4Gain(byte value);
		/// <summary>Gain of input 4.</summary>
		byte GetADC4Gain();
		/// <summary>Source of input 4.</summary>
		void SetADC4Source(byte value);
		/// <summary>Filter of input 4.</summary>
		void SetADC4Filter(byte value);
		/// <summary>Sends the setting of input 1.</summary>
		bool SendADC1Command();
		/// <summary>Sends the setting of input 2.</summary>
		bool SendADC2Command();
		/// <summary>Sends the setting of input 3.</summary>
		bool SendADC3Command();
		/// <summary>Sends the setting of input 4.</summary>
		bool SendADC4Command();

		/// <summary>AC gain of the power meter (0-1).</summary>
		void SetPowerMeterACGain(float gain);
		/// <summary>AC gain of the power meter.</summary>
		float GetPowerMeterACGain();
		/// <summary>AC factor of the power meter (0-1).</summary>
		void SetPowerMeterACFact(float factor);
		/// <summary>AC factor of the power meter.</summary>
		float GetPowerMeterACFact();
		/// <summary>Sends the power meter AC source.</summary>
		bool SendACSource();
		/// <summary>Sends 3 bytes to a DAC register.</summary>
		bool SendToDAC(byte[] data, int nbrBytes, int addr);

		/// <summary>Input shown on scope channel 1 (1-based).</summary>
		void SetScopeCh1Input(int ch1);
		/// <summary>Input shown on scope channel 2 (1-based).</summary>
		void SetScopeCh2Input(int ch2);
		/// <summary>Scope trigger level in volts.</summary>
		void SetScopeTrigLevel(float value);
		/// <summary>Scope trigger slope.</summary>
		void SetScopeTrigSlope(int value);
		/// <summary>Scope trigger source.</summary>
		void SetScopeTrigSource(int value);
		/// <summary>Sends the scope time base.</summary>
		bool SendScopeTimeBase(int value);
		/// <summary>Sends the scope trigger.</summary>
		bool SendScopeTrig();
		/// <summary>Sends the scope channel and trigger sources.</summary>
		bool SendScopeSrc();
		/// <summary>Asks whether a scope capture is ready; a ready capture comes back as a record.</summary>
		bool PollScopeAcq();

		/// <summary>Sends the VCO tuning voltage.</summary>
		bool SendVCOFreq(float data);
		/// <summary>Asks for the VCO frequency.</summary>
		bool AskFreq();
		/// <summary>Sends the SWR bridge centre frequency.</summary>
		bool SendSWRCF(float data);
		/// <summary>Asks for the SWR filter output.</summary>
		bool AskSWRFilterOut();
		/// <summary>Asks for the power meter reading.</summary>
		bool AskPowerMeterData();
		/// <summary>Asks for the ammeter reading.</summary>
		bool AskAmmeterData();
		/// <summary>Asks for the voltmeter reading.</summary>
		bool AskVoltmeterData();

		/// <summary>60 dB amplifier on input 3.</summary>
		void SetAmpli60dB(bool value);
		/// <summary>60 dB amplifier on input 3.</summary>
		bool GetAmpli60dB();
	}

	/// <summary>
	/// Gives a controller the parameters of its hardware.
	/// </summary>
	public interface IHardwareParameterInfoProvider
	{
	}

	/// <summary>
	/// Places and removes instrument probes on the test points of a schematic.
	/// </summary>
	public interface IProbeController
	{
		/// <summary>Places a probe of an instrument on a test point.</summary>
		void SetProbe(int probeId, int instrument, int zero, int testPoint);
		/// <summary>Removes a probe of an instrument from a test point.</summary>
		void RemoveProbe(int probeId, int instrument, int zero, int testPoint);
	}
}
