using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using RaltaLia.Localization;

namespace RaltaLia
{
	/// <summary>
	/// Shows the members of an enum by their [Description] key, translated through the Strings
	/// table of the enum's assembly, and turns such a text back into the member.
	/// </summary>
	public class LVEnumDescConverter : EnumConverter
	{
		private Type mEnumType;

		public LVEnumDescConverter(Type paramEnumType) : base(paramEnumType)
		{
			mEnumType = paramEnumType;
		}

		/// <summary>
		/// Translated description of one member; its name when it has no [Description].
		/// </summary>
		public static string GetText(Type paramEnumType, object paramValue)
		{
			string aName = Enum.GetName(paramEnumType, paramValue);
			if (aName == null)
				return Convert.ToString(paramValue);
			FieldInfo aField = paramEnumType.GetField(aName);
			DescriptionAttribute[] aDescs = (DescriptionAttribute[])aField.GetCustomAttributes(typeof(DescriptionAttribute), false);
			if (aDescs.Length == 0)
				return aName;
			string aText = LVLanguage.GetText(aDescs[0].Description, paramEnumType.Assembly);
			return aText == null ? aDescs[0].Description : aText;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null && value.GetType() == mEnumType)
				return GetText(mEnumType, value);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				foreach (object aMember in Enum.GetValues(mEnumType))
					if (GetText(mEnumType, aMember) == (string)value)
						return aMember;
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
