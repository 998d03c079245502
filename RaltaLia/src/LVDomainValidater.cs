using System;
using System.Globalization;

namespace RaltaLia
{
	/// <summary>
	/// Refuses a number outside [Bottom, Up].
	/// </summary>
	public class LVDomainValidater : IValidater
	{
		private float mBottom;
		private float mUp;

		public LVDomainValidater(float paramBottom, float paramUp)
		{
			mBottom = paramBottom;
			mUp = paramUp;
		}

		/// <summary>
		/// Lowest value accepted.
		/// </summary>
		public float Bottom
		{
			get { return mBottom; }
			set { mBottom = value; }
		}

		/// <summary>
		/// Highest value accepted.
		/// </summary>
		public float Up
		{
			get { return mUp; }
			set { mUp = value; }
		}

		public void Validate(object paramValue)
		{
			float aValue = Convert.ToSingle(paramValue, CultureInfo.CurrentCulture);
			if (aValue < mBottom || aValue > mUp)
				throw new ArgumentOutOfRangeException(null, paramValue,
					String.Format("The value must be between {0} and {1}.", mBottom, mUp));
		}
	}
}
