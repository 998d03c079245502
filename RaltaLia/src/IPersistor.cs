namespace RaltaLia
{
	/// <summary>
	/// Store that settings are saved to and loaded back from, each setting by its Id.
	/// </summary>
	public interface IPersistor
	{
		/// <summary>
		/// Gives each setting the value stored under its Id; settings not stored keep theirs.
		/// </summary>
		void Load(LVSetting[] paramSettings);

		/// <summary>
		/// Stores the value of every setting under its Id.
		/// </summary>
		void Save(LVSetting[] paramSettings);
	}
}
