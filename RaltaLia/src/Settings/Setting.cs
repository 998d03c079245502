using System;

namespace RaltaLia.Settings
{
	/// <summary>
	/// Base of the settings objects that are handed between programs (the update check's reply,
	/// the application shell's settings). It keeps no value of its own.
	/// </summary>
	[Serializable]
	public class Setting
	{
		/// <summary>
		/// Brings every setting back to its default value; a derived setting overrides it.
		/// </summary>
		public virtual void ResetAllSettings()
		{
		}
	}
}
