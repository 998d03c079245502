/*
 * Drop-down list of the UI languages the application ships, found as culture-named folders under
 * the start-up folder. GenerateLanguage fills it and preselects a default, and the SetLanguage
 * overloads reselect an item by culture name. Every selection is marshalled to the control's UI
 * thread.
 */
namespace RaltaLia.App
{
#region using

    using System;
    using System.Windows.Forms;
    using System.Globalization;
    using System.IO;

#endregion

    public class LanguageComboBox : ComboBox
    {
        public LanguageComboBox() : base()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public void GenerateLanguage(string aStartUpPath, string aDefaultLanguage)
        {
            CultureInfo[] all = CultureInfo.GetCultures(CultureTypes.AllCultures);
            for (int i = 0; i < all.Length; i++)
            {
                // A culture is listed when a folder named after it, such as "fr" or "de-DE",
                // exists beside the executable. Cultures without a name are skipped.
                if ((Directory.Exists(Path.Combine(aStartUpPath, all[i].Name)) == true)
                    && (all[i].Name != ""))
                {
                    CultureInfoItem culture = new CultureInfoItem(all[i]);
                    this.Items.Add(culture);
                }
            }

            // Every item whose two-letter code occurs in aDefaultLanguage is selected in turn, so
            // the last match wins. With "fr", both "fr" and "fr-CA" items match, and whichever is
            // listed later ends up selected.
            for (int index = 0; index < this.Items.Count; index++)
            {
                if (aDefaultLanguage.Contains(((CultureInfoItem)this.Items[index]).CultureInfo.TwoLetterISOLanguageName) == true)
                {
                    this.SelectIndex(index);
                }
            }
        }

        public void SetLanguage(string aLanguage)
        {
            for (int index = 0; index < this.Items.Count; index++)
            {
                // Names must match exactly, so "fr" does not select a "fr-FR" item.
                if (((CultureInfoItem)this.Items[index]).CultureInfo.Name == aLanguage)
                {
                    this.SelectIndex(index);
                }
            }
        }

        protected delegate void SelectIndexHandler(int index);

        /// <summary>
        /// May be called from other threads. Off the UI thread it calls itself again through
        /// Invoke, which waits until the UI thread has set SelectedIndex.
        /// </summary>
        protected void SelectIndex(int index)
        {
            if (this.InvokeRequired == false)
            {
                this.SelectedIndex = index;
            }
            else
            {
                this.Invoke(new LanguageComboBox.SelectIndexHandler(this.SelectIndex), new object[] { index });
            }
        }

        public void SetLanguage(CultureInfo aCulture)
        {
            for (int index = 0; index < this.Items.Count; index++)
            {
                if (((CultureInfoItem)this.Items[index]).CultureInfo.Name == aCulture.Name)
                {
                    this.SelectIndex(index);
                }
            }
        }

        public CultureInfoItem SelectedCultureInfo
        {
            get
            {
                return (CultureInfoItem)this.SelectedItem;
            }
        }


        /// <summary>
        /// Needs a selected item, because SelectedCultureInfo is null otherwise.
        /// </summary>
        public CultureInfo SelectedCulture
        {
            get
            {
                return this.SelectedCultureInfo.CultureInfo;
            }
        }
    }
}
