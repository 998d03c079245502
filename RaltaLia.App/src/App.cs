namespace RaltaLia.App
{
#region using

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;
    using RaltaLia.Settings;

#endregion

    /// <summary>
    /// The running application: its settings, its instrument manager and its language. The host
    /// program creates one at start; it is then reached through App.Current.
    /// </summary>
    public class App
    {
        private static App current;
        private static CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;
        private List<Setting> settings = new List<Setting>();
        private InstrumentMngr instrumentMngr;
        private bool exiting = false;

        public App(InstrumentMngr instrumentMngr)
        {
            this.instrumentMngr = instrumentMngr;
            App.current = this;
        }

        public static App Current
        {
            get { return App.current; }
        }

        /// <summary>
        /// Setting the culture makes it the UI culture, retranslates every open localizable form
        /// and pushes the language to the instruments.
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get { return App.currentCulture; }
            set
            {
                App.currentCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
                foreach (Form form in Application.OpenForms)
                {
                    if (form is LocalizableForm)
                    {
                        ((LocalizableForm)form).Translate();
                    }
                }
                if (App.current != null)
                {
                    App.current.instrumentMngr.Language = value.TwoLetterISOLanguageName;
                }
            }
        }

        /// <summary>
        /// The settings File > Restore settings resets; the host adds its own.
        /// </summary>
        public List<Setting> Settings
        {
            get { return this.settings; }
        }

        public InstrumentMngr InstrumentMngr
        {
            get { return this.instrumentMngr; }
        }

        /// <summary>
        /// Closes the instruments, shuts the manager's endpoints and ends the message loop. Runs
        /// once, even when the exit closes the main form again.
        /// </summary>
        public void ExitApplication()
        {
            if (this.exiting)
            {
                return;
            }
            this.exiting = true;
            this.instrumentMngr.CloseInstruments();
            this.instrumentMngr.Dispose();
            Application.Exit();
        }

        public static void OpenBrowser(string url)
        {
            Process.Start(url);
        }

        /// <summary>
        /// Opens the default mail program on a new message; null or empty parts are left out.
        /// </summary>
        public static void OpenEmailClient(string to, string cc, string bcc, string subject, string body)
        {
            string mailto = "mailto:" + to;
            string separator = "?";
            string[,] fields = { { "cc", cc }, { "bcc", bcc }, { "subject", subject }, { "body", body } };
            for (int i = 0; i < fields.GetLength(0); i++)
            {
                if (!String.IsNullOrEmpty(fields[i, 1]))
                {
                    mailto += separator + fields[i, 0] + "=" + Uri.EscapeDataString(fields[i, 1]);
                    separator = "&";
                }
            }
            Process.Start(mailto);
        }
    }
}
