/*
 * Translates the text of each button on a toolbar when the static LVLanguage.Translate event
 * fires, subscribing in the constructors and unsubscribing in Dispose. Each button's ID comes from
 * the language property provider registered for the toolbar's top-level control. The string always
 * comes from the event's resource manager, with no container lookup.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
    [System.Drawing.ToolboxBitmap(typeof(LVToolBar), "Resources.LVToolBar.bmp")]
    public class LVToolBar : System.Windows.Forms.ToolBar, ITranslatable
    {
        public LVToolBar()
        {
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }
        public LVToolBar(ToolBarButton[] paramToolBarButton)
        {
            this.Buttons.AddRange(paramToolBarButton);
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }
        public void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            LVLanguagePropertyProvider aLanguagePropertyProvider = null;
            if (this.TopLevelControl != null)
                aLanguagePropertyProvider = (LVLanguagePropertyProvider)((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[this.TopLevelControl];
            else Console.WriteLine("TRADUCTION : Le parent de " + this.Name + " est null)");

            // IDs are looked up button by button, so a button with no ID keeps its text while
            // others change; without a provider every ID stays empty and no button changes.
            for (int i = 0; i < Buttons.Count; i++)
            {
                string aID = "";
                if (aLanguagePropertyProvider != null)
                    aID = aLanguagePropertyProvider.GetTranslationID(Buttons[i]);
                if (aID != "")
                {
                    Buttons[i].Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(aID);
                    Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + this.Name);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            LVLanguage.Translate -= new EventHandler(OnTranslate);
            base.Dispose(disposing);
        }
    }

}
