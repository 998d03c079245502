/*
 * Runs the update client against a versions file named through an environment variable, and
 * against a real service. UpdateServiceFixture finds the solution folder by walking up from the
 * test folder and checks that the site is built. It then picks a free loopback port, starts the
 * host under mono and polls the page until it answers. It kills the host on Dispose. AssertShown
 * runs a check on its own STA thread and captures the text of the message box the check shows.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.SoftwareUpdaterClient;
using RaltaLia.SoftwareUpdaterUtility;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// Starts the update service (006 page in bin/UpdateService, run by stubs/AspNetHost) on a free
	/// localhost port, with the versions file shipped in 006, and stops it at the end.
	/// </summary>
	public class UpdateServiceFixture : IDisposable
	{
		public readonly string Address;
		private readonly Process mService;

		public UpdateServiceFixture()
		{
			string aRoot = AppDomain.CurrentDomain.BaseDirectory;
			// TrimEnd matters because GetDirectoryName("/a/b/") only gives "/a/b". At the root it
			// returns null, which ends the loop.
			while (aRoot != null && !File.Exists(Path.Combine(aRoot, "RaltaLia.sln")))
				aRoot = Path.GetDirectoryName(aRoot.TrimEnd('/'));
			Assert.True(aRoot != null, "RaltaLia.sln not found above the test folder");
			string aSite = Path.Combine(aRoot, "bin", "UpdateService");
			string aHost = Path.Combine(aSite, "bin", "AspNetHost.exe");
			Assert.True(File.Exists(aHost) && File.Exists(Path.Combine(aSite, "CheckForUpdate.aspx")),
				"the update service is not built in " + aSite + " (dotnet build RaltaLia.sln)");

			// Port 0 lets the system choose a free port. The listener is stopped straight away so
			// the host can bind that port.
			TcpListener aProbe = new TcpListener(IPAddress.Loopback, 0);
			aProbe.Start();
			int aPort = ((IPEndPoint)aProbe.LocalEndpoint).Port;
			aProbe.Stop();
			Address = "http://localhost:" + aPort + "/CheckForUpdate.aspx";

			ProcessStartInfo aStart = new ProcessStartInfo("mono", "\"" + aHost + "\" --port " + aPort + " --root \"" + aSite + "\"");
			aStart.UseShellExecute = false;
			aStart.RedirectStandardOutput = true;
			aStart.RedirectStandardError = true;
			// The child would inherit this process's variable. Removing it makes the host read the
			// versions file shipped with the site.
			aStart.EnvironmentVariables.Remove(LVSoftwareUpdater.VERSIONS_FILE_SETTING);
			mService = Process.Start(aStart);

			// The first request compiles the page; wait until the service answers.
			for (int i = 0; ; i++)
			{
				try
				{
					// Failures are retried 500 ms apart up to 120 times, about a minute. The
					// retries stop early if the host has exited, and the filter then falls through
					// to the catch below.
					using (WebClient aClient = new WebClient())
						aClient.DownloadString(Address);
					return;
				}
				catch (WebException) when (i < 120 && !mService.HasExited)
				{
					Thread.Sleep(500);
				}
				catch (WebException ex)
				{
					// Standard error is read only once the process has exited, so ReadToEnd cannot
					// wait on a running host.
					string aError = mService.HasExited ? mService.StandardError.ReadToEnd() : "";
					// The host is killed before throwing, so a failed start leaves no process
					// behind.
					Dispose();
					throw new InvalidOperationException("the update service did not start: " + ex.Message + " " + aError);
				}
			}
		}

		public void Dispose()
		{
			if (!mService.HasExited)
				mService.Kill();
			// WaitForExit runs in both cases, so the process has exited by the time Dispose
			// returns.
			mService.WaitForExit();
		}
	}

	public class UpdateTests : IClassFixture<UpdateServiceFixture>
	{
		private const string VERSIONS = "<SoftwareVersions><Software name=\"CallaRex\" version=\"1.2.0\" downloadLink=\"http://localhost/CallaRex-1.2.exe\" /></SoftwareVersions>";
		private readonly UpdateServiceFixture mService;

		public UpdateTests(UpdateServiceFixture service)
		{
			mService = service;
		}

		[Theory]
		[InlineData(VERSIONS, "CallaRex", "1.1.9", AnswerId.UpdateAvailable)]
		[InlineData(VERSIONS, "CallaRex", "1.2.0", AnswerId.NoUpdateAvailable)]
		[InlineData(VERSIONS, "LVScopeMW", "1.0.0", AnswerId.SoftwareNotFound)]
		[InlineData(VERSIONS, "CallaRex", "1.2.x", AnswerId.InvalidSoftwareVersion)]
		[InlineData(null, "CallaRex", "1.0.0", AnswerId.XmlFileUnavailable)]
		[InlineData("<SoftwareVersions><Software", "CallaRex", "1.0.0", AnswerId.ServerError)]
		public void UpdateSoftwareAnswersFromTheVersionsFile(string versions, string name, string version, AnswerId answer)
		{
			string aFile = Path.Combine(Path.GetTempPath(), "versions-" + Guid.NewGuid() + ".xml");
			// For the null row no file is written, so the variable names a missing file and the
			// answer is XmlFileUnavailable. The truncated XML row gives ServerError instead.
			if (versions != null)
				File.WriteAllText(aFile, versions);
			Environment.SetEnvironmentVariable(LVSoftwareUpdater.VERSIONS_FILE_SETTING, aFile);
			try
			{
				ServerResponseData aResponse = LVSoftwareUpdater.UpdateSoftware(name, version);
				Assert.Equal(answer, aResponse.Answer);
				// Only UpdateAvailable carries the link; every other answer must give an empty
				// string.
				Assert.Equal(answer == AnswerId.UpdateAvailable ? "http://localhost/CallaRex-1.2.exe" : "", aResponse.DownloadLink);
			}
			finally
			{
				// Cleared so later tests start without this process's file path.
				Environment.SetEnvironmentVariable(LVSoftwareUpdater.VERSIONS_FILE_SETTING, null);
				File.Delete(aFile);
			}
		}

		/// <summary>
		/// Against the running service and its shipped versions file: an update is shown even at the
		/// silent check, with its link; "up to date" only when the user asked.
		/// </summary>
		[Theory]
		[InlineData(false, "0.9", "http://www.vendor.example/download/CallaRex.exe")]
		[InlineData(true, "99.0", "is up to date")]
		[InlineData(false, "99.0", null)]
		public void CheckForUpdateTellsWhatTheServiceAnswered(bool userRequested, string version, string shown)
		{
			// Here the answers come from the versions file the running service ships with, not
			// from VERSIONS.
			Environment.SetEnvironmentVariable(LVSoftwareUpdater.SERVICE_ADDRESS_SETTING, mService.Address);
			AssertShown(shown, () => LVSoftwareUpdater.CheckForUpdate(userRequested, "CallaRex", version));
		}

		[Fact]
		public void CheckForUpdateReportsAStoppedServiceOnlyWhenAsked()
		{
			TcpListener aProbe = new TcpListener(IPAddress.Loopback, 0);
			aProbe.Start();
			int aPort = ((IPEndPoint)aProbe.LocalEndpoint).Port;
			aProbe.Stop();
			// Nothing listens on a port just released, so the request fails. A message appears
			// only when the user asked.
			Environment.SetEnvironmentVariable(LVSoftwareUpdater.SERVICE_ADDRESS_SETTING, "http://localhost:" + aPort + "/CheckForUpdate.aspx");
			AssertShown("cannot be reached", () => LVSoftwareUpdater.CheckForUpdate(true, "CallaRex", "1.0.0"));
			AssertShown(null, () => LVSoftwareUpdater.CheckForUpdate(false, "CallaRex", "1.0.0"));
		}

		/// <summary>
		/// Runs check on a UI thread, closes the message box it shows and checks its text (null: no box).
		/// </summary>
		private static void AssertShown(string expected, Action check)
		{
			string aShown = null;
			Exception aError = null;
			Thread aThread = new Thread(() =>
			{
				// The timer belongs to this thread. Its ticks run in the modal loop of the message
				// box that check shows, which is what lets it close the box.
				System.Windows.Forms.Timer aTimer = new System.Windows.Forms.Timer { Interval = 200 };
				aTimer.Tick += delegate
				{
					// OpenForms is copied before closing, because closing a form changes the
					// collection.
					foreach (Form aBox in Application.OpenForms.Cast<Form>().ToArray())
					{
						// Mono's MessageBox form keeps its text in this field.
						FieldInfo aText = aBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						// Forms without that field report their title. When several forms are
						// open, the last one's text is kept.
						aShown = aText != null ? (string)aText.GetValue(aBox) : aBox.Text;
						aBox.Close();
					}
				};
				aTimer.Start();
				try
				{
					check();
				}
				catch (Exception ex)
				{
					aError = ex;
				}
				aTimer.Dispose();
			});
			// WinForms windows and message boxes are run on a single-threaded apartment thread.
			aThread.SetApartmentState(ApartmentState.STA);
			aThread.Start();
			// A check that hangs fails after 60 s instead of blocking the whole run.
			Assert.True(aThread.Join(60000), "the check did not return");
			Assert.Null(aError);
			if (expected == null)
				Assert.Null(aShown);
			else
				Assert.Contains(expected, aShown ?? "(no message)");
		}
	}
}
