using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Base form of the suite: it carries a help provider and translates itself on every
	/// LVLanguage.Translate event, giving each component registered with its
	/// LVLanguagePropertyProvider the text of its TranslationID.
	/// </summary>
	public class LVForm : Form, ITranslatable
	{
		#region Fields
		/// <summary>
		/// Help of the form (F1); the designers set its namespace, keyword and navigator.
		/// </summary>
		protected HelpProvider mHelpProvider;
		private string mHelpFileName = "";
		#endregion

		public LVForm()
		{
			mHelpProvider = new HelpProvider();
			LVLanguage.Translate += new EventHandler(OnTranslate);
		}

		#region Help properties
		/// <summary>
		/// Name of the help file, without its folder.
		/// </summary>
		public string HelpFileName
		{
			get { return mHelpFileName; }
			set { mHelpFileName = value; }
		}

		/// <summary>
		/// Full path of the help file, kept by the help provider.
		/// </summary>
		public string HelpNamespace
		{
			get { return mHelpProvider.HelpNamespace; }
			set { mHelpProvider.HelpNamespace = value; }
		}

		public string HelpKeyword
		{
			get { return mHelpProvider.GetHelpKeyword(this); }
			set { mHelpProvider.SetHelpKeyword(this, value); }
		}

		public HelpNavigator HelpNavigator
		{
			get { return mHelpProvider.GetHelpNavigator(this); }
			set { mHelpProvider.SetHelpNavigator(this, value); }
		}
		#endregion

		/// <summary>
		/// Folder of the 32-bit programs: %ProgramFiles(x86)% on a 64-bit system, else Program Files.
		/// </summary>
		public static string GetProgramFilesX86Dir()
		{
			string aDir = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
			if (aDir == null || aDir == "")
				aDir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
			return aDir;
		}

		/// <summary>
		/// Sets the language of the program; every open form, this one included, is translated.
		/// The form's provider must be in LVLanguage.LanguagePropertyProviderHashtable before.
		/// </summary>
		public void SetLanguage(string paramCulture)
		{
			LVLanguage.SetLanguage(paramCulture);
		}

		/// <summary>
		/// Gives each component registered with this form's provider the text of its ID, from the
		/// form's own table when it is an ITranslatableContainer, else from the event's table.
		/// </summary>
		public virtual void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			LVLanguagePropertyProvider aProvider = (LVLanguagePropertyProvider)LVLanguage.LanguagePropertyProviderHashtable[this];
			if (aProvider == null)
				return;
			ResourceManager aResourceManager = null;
			if (this is ITranslatableContainer)
				aResourceManager = ((ITranslatableContainer)this).GetRessMgr();
			else if (paramEvent is LVTranslateEventArgs)
				aResourceManager = ((LVTranslateEventArgs)paramEvent).ResourceManager;
			if (aResourceManager == null)
				return;

			foreach (object aComponent in new ArrayList(aProvider.TranslatedComponents))
			{
				string aText = aResourceManager.GetString(aProvider.GetTranslationID(aComponent));
				// A key missing from the table keeps the designer's text.
				if (aText == null)
					continue;
				if (aComponent is Control)
					((Control)aComponent).Text = aText;
				else if (aComponent is MenuItem)
					((MenuItem)aComponent).Text = aText;
				else if (aComponent is ToolStripItem)
					((ToolStripItem)aComponent).Text = aText;
				else if (aComponent is ToolBarButton)
					((ToolBarButton)aComponent).Text = aText;
				else if (aComponent is StatusBarPanel)
					((StatusBarPanel)aComponent).Text = aText;
				else if (aComponent is ColumnHeader)
					((ColumnHeader)aComponent).Text = aText;
			}
		}

		/// <summary>
		/// Mono's Label lays its text out with StringFormatFlags.LineLimit (.NET's only with
		/// AutoEllipsis), so a line taller than its label, as the instruments' big readings, is not
		/// drawn at all. The flag is cleared on the form's labels: the text is drawn, clipped, as on
		/// Windows. (No such field on .NET.)
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			ClearLineLimit(this);
			base.OnLoad(e);
		}

		private static readonly FieldInfo sLabelFormat = typeof(Label).GetField("string_format", BindingFlags.Instance | BindingFlags.NonPublic);

		private static void ClearLineLimit(Control paramParent)
		{
			foreach (Control aControl in paramParent.Controls)
			{
				if (aControl is Label && !((Label)aControl).AutoEllipsis && sLabelFormat != null)
					((StringFormat)sLabelFormat.GetValue(aControl)).FormatFlags &= ~StringFormatFlags.LineLimit;
				ClearLineLimit(aControl);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The event is static: without this the form would stay reachable after disposal.
			LVLanguage.Translate -= new EventHandler(OnTranslate);
			LVLanguage.LanguagePropertyProviderHashtable.Remove(this);
			base.Dispose(disposing);
		}
	}
}
