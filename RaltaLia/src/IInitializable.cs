namespace RaltaLia
{
	/// <summary>
	/// A module that is built first and initialised once it is the program's current module.
	/// </summary>
	public interface IInitializable
	{
		/// <summary>
		/// Builds the module's forms and links; returns 0.
		/// </summary>
		int Initialize();
	}
}
