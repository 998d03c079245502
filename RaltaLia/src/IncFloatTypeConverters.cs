using System;
using System.ComponentModel;

namespace RaltaLia
{
	/// <summary>
	/// Float editor of the settings panel whose value moves by a fixed step per wheel notch (ten
	/// steps with Ctrl). A value refused by the setting's domain is not taken.
	/// </summary>
	public abstract class LVIncFloatTypeConverter : SingleConverter, IPropertyEventReceiver
	{
		/// <summary>
		/// Change of the value per wheel notch.
		/// </summary>
		protected abstract float Step { get; }

		public void MouseWheel(int paramClicks, int paramX, int paramY, PropertyDescriptor paramDescriptor, PropertySpec paramSpec, bool paramCtrlDown)
		{
			float aStep = paramCtrlDown ? Step * 10 : Step;
			float aValue = Convert.ToSingle(paramDescriptor.GetValue(null));
			// Rounded to the step, so repeated float additions do not drift.
			float aNew = (float)(Math.Round((aValue + paramClicks * aStep) / Step) * Step);
			try
			{
				paramDescriptor.SetValue(null, aNew);
			}
			catch (ArgumentException)
			{
			}
		}
	}

	/// <summary>
	/// Steps by 1.
	/// </summary>
	public class Inc1FloatTypeConverter : LVIncFloatTypeConverter
	{
		protected override float Step { get { return 1f; } }
	}

	/// <summary>
	/// Steps by 0.05.
	/// </summary>
	public class Inc5CentiFloatTypeConverter : LVIncFloatTypeConverter
	{
		protected override float Step { get { return 0.05f; } }
	}
}
