/*
 * Checks that a form which registers a translation provider for its text box gets the box's text
 * from its own assembly's resource table once the language is set. The form adds itself to the
 * static provider table when it is built, and the test removes it in finally, so the table does
 * not keep the disposed form after the test.
 */
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using Xunit;

namespace RaltaLia.Tests
{
	public class LocalizationTests
	{
		/// <summary>
		/// A form of this assembly, as the programs' forms are: its controls take their texts
		/// from this assembly's Strings table.
		/// </summary>
		private class TranslatedForm : Form, ITranslatableContainer
		{
			public LVTextBox TextBox = new LVTextBox();
			public LVLanguagePropertyProvider Provider = new LVLanguagePropertyProvider();

			public TranslatedForm()
			{
				Controls.Add(TextBox);
				Provider.SetTranslationID(TextBox, "LKEY_1");
				LVLanguage.LanguagePropertyProviderHashtable.Add(this, Provider);
			}

			public ResourceManager GetRessMgr()
			{
				return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
			}
		}

		[Fact]
		public void TranslatedControlGetsItsTextFromTheStringsTableOfItsAssembly()
		{
			using (TranslatedForm form = new TranslatedForm())
			{
				try
				{
					LVLanguage.SetLanguage("en");
					Assert.Equal("Frequency", form.TextBox.Text);
				}
				finally
				{
					LVLanguage.LanguagePropertyProviderHashtable.Remove(form);
				}
			}
		}
	}
}
