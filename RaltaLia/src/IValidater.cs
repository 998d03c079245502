namespace RaltaLia
{
	/// <summary>
	/// A rule a setting's value must keep; LVSetting checks every validater before it takes a
	/// new value.
	/// </summary>
	public interface IValidater
	{
		/// <summary>
		/// Throws an ArgumentException whose message tells the user why paramValue is refused.
		/// </summary>
		void Validate(object paramValue);
	}
}
