using System;
using System.Collections;
using System.ComponentModel;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Extender provider that gives each control, tool bar button or menu item of a form a
	/// TranslationID: the key of its text in the Strings table. A form registers its provider in
	/// LVLanguage.LanguagePropertyProviderHashtable so that its controls find their IDs.
	/// </summary>
	[ProvideProperty("TranslationID", typeof(object))]
	public class LVLanguagePropertyProvider : Component, IExtenderProvider
	{
		private Hashtable mTranslationIDs = new Hashtable();

		public LVLanguagePropertyProvider()
		{
		}

		public LVLanguagePropertyProvider(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		/// <summary>
		/// Every component of the form can carry an ID.
		/// </summary>
		public bool CanExtend(object extendee)
		{
			return extendee is Component;
		}

		/// <summary>
		/// ID of the component; "" when none was set.
		/// </summary>
		[DefaultValue("")]
		public string GetTranslationID(object component)
		{
			string aID = (string)mTranslationIDs[component];
			return aID == null ? "" : aID;
		}

		/// <summary>
		/// Components that carry an ID; LVForm.OnTranslate rewrites their texts.
		/// </summary>
		public ICollection TranslatedComponents
		{
			get { return mTranslationIDs.Keys; }
		}

		public void SetTranslationID(object component, string id)
		{
			if (id == null || id == "")
				mTranslationIDs.Remove(component);
			else
				mTranslationIDs[component] = id;
		}
	}
}
