namespace RaltaLia.Acq
{
	/// <summary>
	/// Off/on choice of a switch setting (RF power, modulations, the 60 dB amplifier).
	/// </summary>
	public enum OnOffEnum
	{
		Off = 0,
		On = 1
	}
}
