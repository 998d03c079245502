using System;
using System.Collections;
using System.Resources;

namespace RaltaLia.Localization
{
	/// <summary>
	/// Arguments of LVLanguage.Translate: the language providers of the open forms (key: form)
	/// and the program's default Strings table.
	/// </summary>
	public class LVTranslateEventArgs : EventArgs
	{
		private Hashtable mLanguagePropertyProviderHashtable;
		private ResourceManager mResourceManager;

		public LVTranslateEventArgs(Hashtable paramLanguagePropertyProviderHashtable, ResourceManager paramResourceManager)
		{
			mLanguagePropertyProviderHashtable = paramLanguagePropertyProviderHashtable;
			mResourceManager = paramResourceManager;
		}

		/// <summary>
		/// Language providers indexed by the top-level control that registered them.
		/// </summary>
		public Hashtable LanguagePropertyProviderHashtable
		{
			get { return mLanguagePropertyProviderHashtable; }
		}

		/// <summary>
		/// Default table, used when a control finds no ITranslatableContainer above it.
		/// </summary>
		public ResourceManager ResourceManager
		{
			get { return mResourceManager; }
		}
	}
}
