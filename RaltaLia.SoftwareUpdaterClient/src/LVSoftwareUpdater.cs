using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml;
using RaltaLia.Localization;
using RaltaLia.SoftwareUpdaterUtility;

namespace RaltaLia.SoftwareUpdaterClient
{
	/// <summary>
	/// Software update check. The service side (UpdateSoftware) answers from the versions file kept
	/// with the service; the program side (CheckForUpdate) asks the service over HTTP and tells the
	/// user what it answered.
	/// </summary>
	public static class LVSoftwareUpdater
	{
		#region Fields
		/// <summary>
		/// Setting (environment variable) naming the address of the update service.
		/// </summary>
		public const string SERVICE_ADDRESS_SETTING = "RALTALIA_UPDATE_SERVICE";

		/// <summary>
		/// Address of the update service when the setting is absent: this machine.
		/// </summary>
		public const string DEFAULT_SERVICE_ADDRESS = "http://localhost:9200/CheckForUpdate.aspx";

		/// <summary>
		/// Setting (environment variable) naming the versions file; when absent the service reads
		/// SoftwareVersions.xml in its own folder.
		/// </summary>
		public const string VERSIONS_FILE_SETTING = "RALTALIA_UPDATE_VERSIONS";

		/// <summary>
		/// Text shown for each answer of the service, indexed by AnswerId.
		/// </summary>
		private static readonly string[] mAnswerKeys = { "LKEY_2", "LKEY_3", "LKEY_4", "LKEY_5", "LKEY_6", "LKEY_7" };
		#endregion

		#region Service side
		/// <summary>
		/// Answers an update request from the versions file: an update (with its download link) when
		/// the file holds a newer version of softwareName than softwareVersion.
		/// </summary>
		public static ServerResponseData UpdateSoftware(string softwareName, string softwareVersion)
		{
			ServerResponseData aResponse = new ServerResponseData();
			try
			{
				XmlDocument aVersions = new XmlDocument();
				try
				{
					aVersions.Load(GetVersionsFile());
				}
				catch (IOException)
				{
					aResponse.Answer = AnswerId.XmlFileUnavailable;
					return aResponse;
				}
				catch (UnauthorizedAccessException)
				{
					aResponse.Answer = AnswerId.XmlFileUnavailable;
					return aResponse;
				}

				foreach (XmlElement aSoftware in aVersions.SelectNodes("/SoftwareVersions/Software"))
				{
					if (aSoftware.GetAttribute("name") != softwareName)
						continue;

					Version aAskedVersion;
					if (!Version.TryParse(softwareVersion, out aAskedVersion))
					{
						aResponse.Answer = AnswerId.InvalidSoftwareVersion;
					}
					else if (new Version(aSoftware.GetAttribute("version")) > aAskedVersion)
					{
						aResponse.Answer = AnswerId.UpdateAvailable;
						aResponse.DownloadLink = aSoftware.GetAttribute("downloadLink");
					}
					else
					{
						aResponse.Answer = AnswerId.NoUpdateAvailable;
					}
					return aResponse;
				}
				aResponse.Answer = AnswerId.SoftwareNotFound;
			}
			catch (Exception)
			{
				// A versions file that cannot be read as one (bad XML, bad version in it).
				aResponse.Answer = AnswerId.ServerError;
			}
			return aResponse;
		}

		/// <summary>
		/// The versions file named by the setting, or SoftwareVersions.xml in the service's folder.
		/// </summary>
		private static string GetVersionsFile()
		{
			string aFile = Environment.GetEnvironmentVariable(VERSIONS_FILE_SETTING);
			if (String.IsNullOrEmpty(aFile))
				aFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SoftwareVersions.xml");
			return aFile;
		}
		#endregion

		#region Program side
		/// <summary>
		/// Asks the update service whether a newer productVersion of productName exists. An available
		/// update is always shown; any other answer, or a failure to reach the service, only when
		/// forceNotify is set (the user asked for the check).
		/// </summary>
		public static void CheckForUpdate(bool forceNotify, string productName, string productVersion)
		{
			Assembly aAssembly = Assembly.GetExecutingAssembly();
			string aCaption = LVLanguage.GetText("LKEY_1", aAssembly);
			ServerResponseData aResponse;
			try
			{
				string aAddress = Environment.GetEnvironmentVariable(SERVICE_ADDRESS_SETTING);
				if (String.IsNullOrEmpty(aAddress))
					aAddress = DEFAULT_SERVICE_ADDRESS;
				aAddress += "?name=" + Uri.EscapeDataString(productName) + "&version=" + Uri.EscapeDataString(productVersion);
				using (WebClient aClient = new WebClient())
				{
					aResponse = new JavaScriptSerializer().Deserialize<ServerResponseData>(aClient.DownloadString(aAddress));
				}
			}
			catch (Exception ex)
			{
				if (forceNotify)
					MessageBox.Show(String.Format(LVLanguage.GetText("LKEY_8", aAssembly), ex.Message), aCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (aResponse.Answer == AnswerId.UpdateAvailable || forceNotify)
			{
				MessageBox.Show(String.Format(LVLanguage.GetText(mAnswerKeys[(int)aResponse.Answer], aAssembly), productName, productVersion, aResponse.DownloadLink),
					aCaption, MessageBoxButtons.OK, aResponse.Answer <= AnswerId.NoUpdateAvailable ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
			}
		}
		#endregion
	}
}
