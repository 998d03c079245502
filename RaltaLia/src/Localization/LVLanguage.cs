using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace RaltaLia.Localization
{
	/// <summary>
	/// Language of the program. Every translatable control listens to the static Translate event;
	/// SetLanguage changes the UI culture and raises it. Each assembly keeps its texts in a table
	/// named "&lt;namespace&gt;.Resources.Translation.Strings".
	/// </summary>
	public class LVLanguage
	{
		#region Fields
		/// <summary>
		/// Name ending of the translation table inside an assembly.
		/// </summary>
		private const string TRANSLATION_TABLE = ".Resources.Translation.Strings";

		private static Hashtable mLanguagePropertyProviderHashtable = Hashtable.Synchronized(new Hashtable());
		private static Hashtable mResManagers = Hashtable.Synchronized(new Hashtable());
		private static ResourceManager mResourceManager;
		#endregion

		/// <summary>
		/// Raised by SetLanguage with an LVTranslateEventArgs.
		/// </summary>
		public static event EventHandler Translate;

		/// <summary>
		/// Language providers of the open forms; key: the form, value: its LVLanguagePropertyProvider.
		/// </summary>
		public static Hashtable LanguagePropertyProviderHashtable
		{
			get { return mLanguagePropertyProviderHashtable; }
		}

		/// <summary>
		/// Takes the Strings table of the program (the entry assembly) as the default table.
		/// </summary>
		public static void InitializeResourceManager()
		{
			Assembly aEntry = Assembly.GetEntryAssembly();
			if (aEntry != null)
				mResourceManager = GetTranslateResManager(aEntry);
		}

		/// <summary>
		/// Sets the UI culture of the calling thread (and of the threads started later) and
		/// raises Translate so that every translatable object rewrites its texts.
		/// </summary>
		public static void SetLanguage(string paramCulture)
		{
			CultureInfo aCulture = new CultureInfo(paramCulture);
			Thread.CurrentThread.CurrentUICulture = aCulture;
			CultureInfo.DefaultThreadCurrentUICulture = aCulture;
			EventHandler aTranslate = Translate;
			if (aTranslate != null)
				aTranslate(null, new LVTranslateEventArgs(mLanguagePropertyProviderHashtable, mResourceManager));
		}

		/// <summary>
		/// Name of the current UI culture ("fr", "en-US", ...).
		/// </summary>
		public static string GetLanguage()
		{
			return Thread.CurrentThread.CurrentUICulture.Name;
		}

		/// <summary>
		/// Returns the translation table held by paramAssembly, whatever the namespace of the
		/// table; null when the assembly holds none.
		/// </summary>
		public static ResourceManager GetTranslateResManager(Assembly paramAssembly)
		{
			ResourceManager aResourceManager = (ResourceManager)mResManagers[paramAssembly];
			if (aResourceManager == null)
			{
				foreach (string aName in paramAssembly.GetManifestResourceNames())
				{
					if (aName.EndsWith(TRANSLATION_TABLE + ".resources"))
					{
						aResourceManager = new ResourceManager(aName.Substring(0, aName.Length - ".resources".Length), paramAssembly);
						mResManagers[paramAssembly] = aResourceManager;
						break;
					}
				}
			}
			return aResourceManager;
		}

		/// <summary>
		/// Text of paramKey in the current language, from the table of paramAssembly.
		/// </summary>
		public static string GetText(string paramKey, Assembly paramAssembly)
		{
			ResourceManager aResourceManager = GetTranslateResManager(paramAssembly);
			if (aResourceManager == null)
				return paramKey;
			return aResourceManager.GetString(paramKey);
		}

		/// <summary>
		/// Text of paramKey from the table paramResourcesFile (manifest base name) of paramAssembly;
		/// from the assembly's Strings table when paramResourcesFile is empty.
		/// </summary>
		public static string GetText(string paramKey, Assembly paramAssembly, string paramResourcesFile)
		{
			if (paramResourcesFile == null || paramResourcesFile == "")
				return GetText(paramKey, paramAssembly);
			return new ResourceManager(paramResourcesFile, paramAssembly).GetString(paramKey);
		}

		/// <summary>
		/// Text of paramKey from the table of the assembly that holds paramType.
		/// </summary>
		public static string GetText(string paramKey, Type paramType)
		{
			return GetText(paramKey, paramType.Assembly);
		}

		/// <summary>
		/// Help file of the given language: "Name.chm" becomes "Name.&lt;culture&gt;.chm" when that file
		/// exists (then the two-letter language is tried); otherwise the given file is kept.
		/// </summary>
		public static string GetHelpFileName(string paramHelpFile, string paramCulture)
		{
			if (paramHelpFile == null || paramCulture == null || paramCulture == "")
				return paramHelpFile;
			string aExtension = Path.GetExtension(paramHelpFile);
			string aBase = paramHelpFile.Substring(0, paramHelpFile.Length - aExtension.Length);
			string aLocalized = aBase + "." + paramCulture + aExtension;
			if (File.Exists(aLocalized))
				return aLocalized;
			int aDash = paramCulture.IndexOf('-');
			if (aDash > 0)
			{
				aLocalized = aBase + "." + paramCulture.Substring(0, aDash) + aExtension;
				if (File.Exists(aLocalized))
					return aLocalized;
			}
			return paramHelpFile;
		}
	}
}
