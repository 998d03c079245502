/*
 * Keeps a tab page's caption in the current language. Each instance subscribes to the static
 * LVLanguage.Translate event when built and unsubscribes in Dispose. On each event it gets its
 * translation ID from the language property provider registered for its top-level control. It then
 * reads the string from the nearest container's resource manager, falling back to an inherited
 * manager and lastly to the manager carried by the event.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
    public class LVTabPage : TabPage, ITranslatable
    {
        public LVTabPage()
        {
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }
        public LVTabPage(Control[] paramControls)
        {
            this.Controls.AddRange(paramControls);
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }
        public void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            LVLanguagePropertyProvider aLanguagePropertyProvider = null;
            // With no top-level control there is no key for the provider hashtable, so aID stays
            // empty and the caption is left unchanged; a hashtable with no entry for that control
            // gives null and the same result.
            if (this.TopLevelControl != null)
                aLanguagePropertyProvider = (LVLanguagePropertyProvider)((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[this.TopLevelControl];
            else Console.WriteLine("TRADUCTION : Le parent de " + this.Name + " est null)");
            string aID = "";

            if (aLanguagePropertyProvider != null)
                aID = aLanguagePropertyProvider.GetTranslationID(this);
            // An empty ID means this page has no translation registered, and its current Text is
            // kept.
            if (aID != "")
            {
                ResourceManager aResourceManager = GetRessManager(this);
                ResourceManager aHeritedResourceManager = GetHeritedRessManager(this);
                if (aResourceManager != null || aHeritedResourceManager != null)
                {
                    if(aResourceManager != null)
                    {
                        Text = aResourceManager.GetString(aID);
                        // The container's own resources take priority; only when they yield an
                        // empty string is the inherited manager tried, so an ID missing locally
                        // can still resolve there.
                        if (Text == "" && aHeritedResourceManager != null)
                            Text = aHeritedResourceManager.GetString(aID);
                    }
                    else if (aHeritedResourceManager != null)
                          Text = aHeritedResourceManager.GetString(aID);
                }
                else
                {
                    // With neither manager available, the global resource manager carried by the
                    // event is used instead.
                    Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(aID);
                    Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + this.Name);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removing a new delegate works because delegates for the same method and target
            // compare equal; without this the static event would keep the page reachable.
            LVLanguage.Translate -= new EventHandler(OnTranslate);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Walks up from the control itself through Parent to the first ITranslatableContainer and
        /// returns its manager, or null when the chain ends without one.
        /// </summary>
        protected ResourceManager GetRessManager(Control c)
        {
            if (c is ITranslatableContainer)
                return ((ITranslatableContainer)c).GetRessMgr();
            else if (c.Parent != null)
                return GetRessManager(c.Parent);
            return null;
        }
        /// <summary>
        /// Unlike GetRessManager, only the given control is checked, not its ancestors.
        /// </summary>
        protected ResourceManager GetHeritedRessManager(Control c)
        {
            if (c is ITranslatableHeritedContainer)
                return ((ITranslatableHeritedContainer)c).GetHeritedRessMgr();
            return null;
        }
    }
}
