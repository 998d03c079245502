using System.Globalization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Culture offered by an LVLanguageComboBox, shown by its native name.
	/// </summary>
	public class LVCultureInfo
	{
		private CultureInfo mCultureInfo;

		public LVCultureInfo(CultureInfo paramCultureInfo)
		{
			mCultureInfo = paramCultureInfo;
		}

		public CultureInfo CultureInfo
		{
			get { return mCultureInfo; }
		}

		/// <summary>
		/// The native name with a capital first letter, e.g. "Français".
		/// </summary>
		public override string ToString()
		{
			string aName = mCultureInfo.NativeName;
			return aName.Substring(0, 1).ToUpper() + aName.Substring(1);
		}
	}
}
