namespace RaltaLia
{
	/// <summary>
	/// Settings every modular program holds under fixed Ids.
	/// </summary>
	public class LVModuleSettings : LVCommonSettings
	{
		public enum Setting
		{
			/// <summary>
			/// Language the program starts in.
			/// </summary>
			DefaultLanguage = 1,
		}
	}
}
