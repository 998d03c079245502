using System;

namespace RaltaLia
{
	/// <summary>
	/// Refuses a value that is not of the given type.
	/// </summary>
	public class LVTypeValidater : IValidater
	{
		private Type mType;

		public LVTypeValidater(Type paramType)
		{
			mType = paramType;
		}

		public void Validate(object paramValue)
		{
			if (paramValue != null && !mType.IsInstanceOfType(paramValue))
				throw new ArgumentException("The value must be of type " + mType.Name + ".");
		}
	}
}
