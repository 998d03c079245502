/*
 * Keeps a text box's Text localized by handling the static LVLanguage.Translate event, subscribing
 * in the constructor and unsubscribing in Dispose. The translation ID comes from the language
 * property provider stored in the event's hashtable under the box's top-level control. The string
 * comes from the nearest container's resource manager, then an inherited manager, then the event's
 * own manager. When an ID is found, whatever the user typed is replaced by the translated string.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
    [System.Drawing.ToolboxBitmap(typeof(LVTextBox), "Resources.LVTextBox.bmp")]
    public class LVTextBox : System.Windows.Forms.TextBox, ITranslatable
    {
        public LVTextBox()
        {
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }

        public void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            LVLanguagePropertyProvider aLanguagePropertyProvider = null;
            // A box not yet placed under a top-level control gets no provider, so aID stays empty
            // and its Text is untouched.
            if (this.TopLevelControl != null)
                aLanguagePropertyProvider = (LVLanguagePropertyProvider)((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[this.TopLevelControl];
            else Console.WriteLine("TRADUCTION : Le parent de " + this.Name + " est null)");
            string aID = "";

            if (aLanguagePropertyProvider != null)
                aID = aLanguagePropertyProvider.GetTranslationID(this);
            // Boxes without a registered ID are never changed by a language switch.
            if (aID != "")
            {
                ResourceManager aResourceManager = GetRessManager(this);
                ResourceManager aHeritedResourceManager = GetHeritedRessManager(this);
                if (aResourceManager != null || aHeritedResourceManager != null)
                {
                    if (aResourceManager != null)
                    {
                        Text = aResourceManager.GetString(aID);
                        // Falls back to the inherited manager only when the container's manager
                        // returns an empty string for this ID.
                        if (Text == "" && aHeritedResourceManager != null)
                            Text = aHeritedResourceManager.GetString(aID);
                    }
                    else if (aHeritedResourceManager != null)
                        Text = aHeritedResourceManager.GetString(aID);
                }
                else
                {
                    // Reached only when no container manager and no inherited manager exist; the
                    // event's global manager is used.
                    Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(aID);
                    Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + this.Name);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches from the static event so it no longer references this box after disposal.
            LVLanguage.Translate -= new EventHandler(OnTranslate);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Recursive search from this control up the Parent chain; returns null if no ancestor
        /// implements ITranslatableContainer.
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
        /// Looks at the given control only, with no walk up the parents.
        /// </summary>
        protected ResourceManager GetHeritedRessManager(Control c)
        {
            if (c is ITranslatableHeritedContainer)
                return ((ITranslatableHeritedContainer)c).GetHeritedRessMgr();
            return null;
        }
    }
}
