/*
 * Pairs an AnswerId outcome with a download link in a Setting subclass.
 */
using RaltaLia.Settings;

namespace RaltaLia.SoftwareUpdaterUtility
{
	public enum AnswerId
	{
		UpdateAvailable,
		NoUpdateAvailable,
		SoftwareNotFound,
		InvalidSoftwareVersion,
		XmlFileUnavailable,
		ServerError
	}

	public class ServerResponseData : Setting
	{
		/// <summary>
		/// Stays SoftwareNotFound until a caller assigns Answer.
		/// </summary>
		private AnswerId answer = AnswerId.SoftwareNotFound;
		/// <summary>
		/// Starts empty, not null, so reads before assignment return "".
		/// </summary>
		private string downloadLink = "";

		public AnswerId Answer
		{
			get { return answer; }
			set { answer = value; }
		}

		public string DownloadLink
		{
			get { return downloadLink; }
			set { downloadLink = value; }
		}
	}
}
