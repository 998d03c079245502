namespace RaltaLia
{
	/// <summary>
	/// How a program runs: for the user, or for quality control (-lvqcmode).
	/// </summary>
	public enum ExecutingMode
	{
		Normal = 0,
		LVQCMode = 1,
	}
}
