using System.ComponentModel;
using System.Reflection;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Texts of enum values: each value carries its LKEY in a [Description] attribute, translated
	/// through the table of the assembly that declares the enum.
	/// </summary>
	public class LVDescGetter
	{
		/// <summary>
		/// The [Description] of the value, e.g. "LKEY_9"; the value's name when it has none.
		/// </summary>
		public static string GetDesc(object paramValue)
		{
			FieldInfo aField = paramValue.GetType().GetField(paramValue.ToString());
			if (aField != null)
			{
				DescriptionAttribute[] aAttributes = (DescriptionAttribute[])aField.GetCustomAttributes(typeof(DescriptionAttribute), false);
				if (aAttributes.Length > 0)
					return aAttributes[0].Description;
			}
			return paramValue.ToString();
		}

		/// <summary>
		/// The translated text of the value in the current language.
		/// </summary>
		public static string GetTranslateDesc(object paramValue)
		{
			return LVLanguage.GetText(GetDesc(paramValue), paramValue.GetType().Assembly);
		}
	}
}
