/*
 * An options dialog where the user picks the editor's interface language. The constructor loads
 * the stored language, builds the controls, registers the form's translation provider and fills
 * the language list. OK and Apply save a changed choice to the application settings. Cancel and
 * closing put the list back to the last applied language, and a user close only hides the form so
 * it can be shown again.
 */
using System;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Diagnostics;
using System.Threading;
using RaltaLia.Properties;
using System.Globalization;
using RaltaLia.LV91017Editor.Properties;

namespace RaltaLia.LV91017Editor
{
    /// <summary>
    /// Fenêtre des options de l'éditeur.
    /// </summary>
    public partial class LV91017OptionsForm : LVForm, ITranslatableContainer
    {
        /// <summary>
        /// Last applied language name, compared with the list selection to decide whether to save
        /// or revert.
        /// </summary>
        protected string mCurrentLanguage = "en";

        /// <summary>
        /// Constructeur
        /// </summary>
        public LV91017OptionsForm()
        {
            if (LVApp.getLanguageFromFile("LV91017Editor") != null)
            {
                mCurrentLanguage = LVApp.getLanguageFromFile("LV91017Editor");
            }
            else
            {
                // With no stored value, "en" is written so later reads find one.
                mCurrentLanguage = "en";
                LVApp.setLanguageToFile("LV91017Editor", mCurrentLanguage);
            }

            InitializeComponent();

            // Hashtable.Add throws on a duplicate key, so each form instance can register only
            // once; this runs after InitializeComponent so languageProvider already exists.
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);

            string startupPath = Application.StartupPath;
            try
            {
                this.langComboBox.GenerateLanguage(startupPath, mCurrentLanguage);
            }
            catch
            {
                // A failure while filling the list is only traced, and the form still opens.
                Trace.WriteLine("PROBLEME !!! : Probleme avec les cultures... Chercher le Tag \"!CULTURE_ID\" dans LV91017OptionsForm");
            }

            SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);


        }

        /// <summary>
        /// Retourne le resource manager pour la traduction
        /// </summary>
        /// <returns>Le resource manager pour la traduction</returns>
        public ResourceManager GetRessMgr()
        {
            // pour faire le lien avec les ressources
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }


        /// <summary>
        /// Applique la langue selectionner dans les paramètres généraux.
        /// </summary>
        protected void ApplyLanguage()
        {
            Cursor.Current = Cursors.WaitCursor;

            CultureInfo lSelectedCulture = this.langComboBox.SelectedCultureInfo.CultureInfo;

            // Only a changed culture is written to Settings[4]; mCurrentLanguage then follows it,
            // so a later Cancel reverts to this new value.
            if (mCurrentLanguage != lSelectedCulture.Name)
            {
                ((LVApp)LV91017Editor.GetApp()).Settings[4].Value = lSelectedCulture.Name;

                mCurrentLanguage = lSelectedCulture.Name;

            }
        }

        #region handlers

        private void OnOkclick(object sender, EventArgs e)
        {
            this.ApplyLanguage();
            // Hiding keeps the instance alive for reuse.
            this.Hide();
        }

        private void OnApplyclick(object sender, EventArgs e)
        {
            this.ApplyLanguage();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            if (this.mCurrentLanguage != this.langComboBox.SelectedCultureInfo.CultureInfo.Name)
            {
                this.langComboBox.SetLanguage(this.mCurrentLanguage);
            }
            this.Close();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {

            if (this.mCurrentLanguage != this.langComboBox.SelectedCultureInfo.CultureInfo.Name)
            {
                this.langComboBox.SetLanguage(this.mCurrentLanguage);
            }

            // Only a user close is cancelled and becomes a hide; other close reasons let the form
            // close for real.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        #endregion






    }


}
