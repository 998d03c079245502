namespace RaltaLia
{
	/// <summary>
	/// Small calculations on readings.
	/// </summary>
	public static class Utils
	{
		/// <summary>
		/// Arithmetic mean of paramValues.
		/// </summary>
		public static float FindMeanValue(float[] paramValues)
		{
			float aSum = 0;
			foreach (float aValue in paramValues)
				aSum += aValue;
			return aSum / paramValues.Length;
		}
	}
}
