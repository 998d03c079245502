namespace RaltaLia.Acq
{
	/// <summary>
	/// Curves of a scope record, in their order in the record.
	/// </summary>
	public class LVScopeData
	{
		/// <summary>Channel 1.</summary>
		public const int CHANNEL_1 = 0;
		/// <summary>Channel 2.</summary>
		public const int CHANNEL_2 = 1;
		/// <summary>External trigger.</summary>
		public const int EXT_TRIG = 2;
	}
}
