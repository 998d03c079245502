using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Drop-down list of the languages the program is installed in; its items are LVCultureInfo.
	/// </summary>
	public class LVLanguageComboBox : ComboBox
	{
		/// <summary>
		/// Language of the texts built into the program (its neutral resources).
		/// </summary>
		private const string NEUTRAL_LANGUAGE = "en";

		public LVLanguageComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public LVCultureInfo SelectedCultureInfo
		{
			get { return (LVCultureInfo)SelectedItem; }
		}

		/// <summary>
		/// Lists the built-in language and each culture that has a folder of translations (e.g.
		/// "fr") under paramStartupPath, then selects paramCurrentCulture, or its language, or
		/// else the first entry.
		/// </summary>
		public void GenerateLanguage(string paramStartupPath, string paramCurrentCulture)
		{
			Items.Clear();
			Items.Add(new LVCultureInfo(new CultureInfo(NEUTRAL_LANGUAGE)));
			foreach (CultureInfo aCulture in CultureInfo.GetCultures(CultureTypes.AllCultures))
			{
				if (aCulture.Name != "" && aCulture.Name != NEUTRAL_LANGUAGE
					&& Directory.Exists(Path.Combine(paramStartupPath, aCulture.Name)))
					Items.Add(new LVCultureInfo(aCulture));
			}
			SelectedIndex = 0;
			SetLanguage(paramCurrentCulture);
		}

		/// <summary>
		/// Selects the entry of paramCulture ("fr-CA"), or else of its language ("fr"); without
		/// either the selection is kept.
		/// </summary>
		public void SetLanguage(string paramCulture)
		{
			if (paramCulture == null)
				return;
			string aLanguage = paramCulture.Split('-')[0];
			int aFound = -1;
			for (int i = 0; i < Items.Count; i++)
			{
				string aName = ((LVCultureInfo)Items[i]).CultureInfo.Name;
				if (aName == paramCulture)
				{
					aFound = i;
					break;
				}
				if (aName == aLanguage && aFound < 0)
					aFound = i;
			}
			if (aFound >= 0)
				SelectedIndex = aFound;
		}
	}
}
