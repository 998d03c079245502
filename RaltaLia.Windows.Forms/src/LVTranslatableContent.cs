/*
 * Represents a piece of text that is either a translation ID or a fixed literal, optionally with
 * child items that form a tree. Every instance subscribes to LVLanguage.Translate when built. On
 * each event, an item with an ID reloads mText from the resource manager of the nearest container
 * at or above its Parent control, or from the event's manager when none is found. ToString returns
 * mText, so any list or tree displaying the item shows whatever the last translation produced.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
    public class LVTranslatableContent : ITranslatable
    {
        /// <summary>
        /// Current display text; for an item built with an ID it stays unset until the first
        /// Translate event.
        /// </summary>
        public string mText;
        public string mId;

        /// <summary>
        /// Child items; null when the item has none.
        /// </summary>
        public LVTranslatableContent[] mLVTranslatableContent;
        /// <summary>
        /// Starting point for the container search in OnTranslate; LVTreeView.SetParents assigns
        /// it.
        /// </summary>
        protected Control mParent;


        public string Text { get { return mText; } set { mText = value; } }
        public string Id { get { return mId; } set { mId = value; } }

        public LVTranslatableContent[] TranslatableContent { get { return mLVTranslatableContent; } set { mLVTranslatableContent = value; } }

        public Control Parent { get { return mParent; } set { mParent = value; } }

        public LVTranslatableContent(string paramId)
        {
            mId = paramId;
            mLVTranslatableContent = null;
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }

        /// <summary>
        /// paramTranslatable decides whether paramString is an ID to translate or literal text; a
        /// literal item gets a null ID, which OnTranslate skips, so its text never changes.
        /// </summary>
        public LVTranslatableContent(string paramString, bool paramTranslatable)
        {
            if (paramTranslatable)
                mId = paramString;
            else
            {
                mText = paramString;
                mId = null;
            }
            mLVTranslatableContent = null;
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }
        public LVTranslatableContent(string paramId, LVTranslatableContent[] paramLVTranslatableContent)
        {
            mId = paramId;
            mLVTranslatableContent = paramLVTranslatableContent;
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }
        public LVTranslatableContent(string paramString, LVTranslatableContent[] paramLVTranslatableContent, bool paramTranslatable)
        {
            if (paramTranslatable)
                mId = paramString;
            else
            {
                mText = paramString;
                mId = null;
            }
            mLVTranslatableContent = paramLVTranslatableContent;
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }

        public override string ToString()
        {
            return mText;
        }

        /// <summary>
        /// Must be called to detach from the static event; otherwise the event keeps this object
        /// reachable and keeps translating it.
        /// </summary>
        public void Dispose()
        {
            LVLanguage.Translate -= new EventHandler(OnTranslate);
        }

        public virtual void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            // Items without an ID are literals and keep their text across language changes.
            if (mId != null)
            {
                ResourceManager aResourceManager = null;

                // With no Parent the container search is skipped, and the event's global manager
                // is used below.
                if (mParent != null)
                    aResourceManager = GetRessManager(mParent);
                else Console.WriteLine("TRADUCTION : Le parent de LVTranslatableContent est null)");

                if (aResourceManager != null)
                {
                    mText = aResourceManager.GetString(mId); 
                }
                else
                {
                    mText = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(mId);
                    Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet (LVTranslatableContent)");
                }
            }
        }

        /// <summary>
        /// Starts at the given control and climbs Parent until an ITranslatableContainer is found,
        /// returning null at the top of the chain.
        /// </summary>
        protected ResourceManager GetRessManager(Control c)
        {
            if (c is ITranslatableContainer)
                return ((ITranslatableContainer)c).GetRessMgr();
            else if (c.Parent != null)
                return GetRessManager(c.Parent);
            return null;
        }
        protected ResourceManager GetHeritedRessManager(Control c)
        {
            if (c is ITranslatableHeritedContainer)
                return ((ITranslatableHeritedContainer)c).GetHeritedRessMgr();
            return null;
        }
    }
}
