using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace RaltaLia
{
	/// <summary>
	/// Base of every program of the suite (and of every instrument). Each instance registers
	/// itself by its type, so that any part of the program reaches it through GetApp.
	/// </summary>
	public class LVApp : MarshalByRefObject
	{
		#region Fields
		private static Hashtable mApps = Hashtable.Synchronized(new Hashtable());
		private static LVApp mCurrentApp;

		/// <summary>
		/// Settings of the program.
		/// </summary>
		protected LVCommonSettings mSettings;
		/// <summary>
		/// Main window of the program.
		/// </summary>
		protected Form mMainForm;
		/// <summary>
		/// Window of the program that started this one (IntPtr.Zero when none).
		/// </summary>
		protected IntPtr mWndParent = IntPtr.Zero;
		private ApplicationContext mApplicationContext;
		#endregion

		public LVApp()
		{
			mApps[GetType()] = this;
			mCurrentApp = this;
		}

		/// <summary>
		/// Proxies of the program stay valid for as long as it runs.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		#region Registry of the running programs
		/// <summary>
		/// The running program of type paramType, or else the one deriving from it; null when
		/// none runs.
		/// </summary>
		public static LVApp GetApp(Type paramType)
		{
			LVApp aApp = paramType == null ? null : (LVApp)mApps[paramType];
			return aApp != null ? aApp : GetDerivedApp(paramType);
		}

		/// <summary>
		/// The program started last.
		/// </summary>
		public static LVApp GetApp()
		{
			return mCurrentApp;
		}

		/// <summary>
		/// The running program whose type is paramType or derives from it.
		/// </summary>
		public static LVApp GetDerivedApp(Type paramType)
		{
			if (paramType == null)
				return null;
			lock (mApps.SyncRoot)
			{
				foreach (LVApp aApp in mApps.Values)
					if (paramType.IsInstanceOfType(aApp))
						return aApp;
			}
			return null;
		}

		/// <summary>
		/// Takes the program out of the registry.
		/// </summary>
		public virtual void Dispose()
		{
			if (mApps[GetType()] == this)
				mApps.Remove(GetType());
			if (mCurrentApp == this)
				mCurrentApp = null;
		}
		#endregion

		#region Properties
		public LVCommonSettings Settings
		{
			get { return mSettings; }
		}

		public Form MainForm
		{
			get { return mMainForm; }
			set { mMainForm = value; }
		}

		/// <summary>
		/// Context the program's message loop runs (Application.Run).
		/// </summary>
		public ApplicationContext ApplicationContext
		{
			get { return mApplicationContext; }
			set { mApplicationContext = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Window of the program that started this one.
		/// </summary>
		public IntPtr GetWndParent()
		{
			return mWndParent;
		}

		/// <summary>
		/// Opens paramUrl in the user's browser.
		/// </summary>
		public void OpenBrowser(string paramUrl)
		{
			Start(paramUrl);
		}

		/// <summary>
		/// Opens the user's mail program on a new message; null or empty parts are left out.
		/// </summary>
		public void OpenEmailClient(string paramTo, string paramCc, string paramBcc, string paramSubject, string paramBody)
		{
			string aQuery = "";
			string[,] aParts = { { "cc", paramCc }, { "bcc", paramBcc }, { "subject", paramSubject }, { "body", paramBody } };
			for (int i = 0; i < aParts.GetLength(0); i++)
			{
				if (aParts[i, 1] != null && aParts[i, 1] != "")
					aQuery += (aQuery == "" ? "?" : "&") + aParts[i, 0] + "=" + Uri.EscapeDataString(aParts[i, 1]);
			}
			Start("mailto:" + paramTo + aQuery);
		}

		private static void Start(string paramTarget)
		{
			try
			{
				Process.Start(paramTarget);
			}
			catch (Win32Exception aException)
			{
				Trace.WriteLine("No program opens " + paramTarget + ": " + aException.Message);
			}
		}
		#endregion

		#region Language store
		private static string LanguageFile
		{
			get { return Path.Combine(LVXmlSettingsPersistor.Folder, "Languages.xml"); }
		}

		/// <summary>
		/// Language stored for the program paramAppKey; null when none is stored.
		/// </summary>
		public static string getLanguageFromFile(string paramAppKey)
		{
			if (!File.Exists(LanguageFile))
				return null;
			XmlDocument aDoc = new XmlDocument();
			aDoc.Load(LanguageFile);
			foreach (XmlElement aElement in aDoc.DocumentElement.SelectNodes("Language"))
				if (aElement.GetAttribute("Key") == paramAppKey)
					return aElement.InnerText;
			return null;
		}

		/// <summary>
		/// Stores paramCulture as the language of the program paramAppKey.
		/// </summary>
		public static void setLanguageToFile(string paramAppKey, string paramCulture)
		{
			XmlDocument aDoc = new XmlDocument();
			if (File.Exists(LanguageFile))
				aDoc.Load(LanguageFile);
			else
				aDoc.AppendChild(aDoc.CreateElement("Languages"));
			XmlElement aLanguage = null;
			foreach (XmlElement aElement in aDoc.DocumentElement.SelectNodes("Language"))
				if (aElement.GetAttribute("Key") == paramAppKey)
					aLanguage = aElement;
			if (aLanguage == null)
			{
				aLanguage = aDoc.CreateElement("Language");
				aLanguage.SetAttribute("Key", paramAppKey);
				aDoc.DocumentElement.AppendChild(aLanguage);
			}
			aLanguage.InnerText = paramCulture;
			Directory.CreateDirectory(LVXmlSettingsPersistor.Folder);
			aDoc.Save(LanguageFile);
		}
		#endregion
	}
}
