using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.LV91017Editor;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// The LV91017 editor against the trainer stand-in (stubs/LV91017Device) on a pseudo-terminal.
	/// Mono opens the pseudo-terminal only with bin/libptyserial.so preloaded (editor.runsettings).
	/// </summary>
	public class EditorTests
	{
		private const string Link = "/dev/ttyUSB6";

		private static string Root()
		{
			string aRoot = AppDomain.CurrentDomain.BaseDirectory;
			while (aRoot != null && !File.Exists(Path.Combine(aRoot, "RaltaLia.sln")))
				aRoot = Path.GetDirectoryName(aRoot.TrimEnd('/'));
			return aRoot;
		}

		private static Process StartDevice(int baud, int size)
		{
			Process aDevice = Process.Start(new ProcessStartInfo("python3",
				Path.Combine(Root(), "stubs", "LV91017Device", "lv91017_device.py") +
				" --link " + Link + " --baud " + baud + " --size " + size)
				{ UseShellExecute = false, RedirectStandardOutput = true });
			aDevice.StandardOutput.ReadLine();
			return aDevice;
		}

		/// <summary>
		/// SIGTERM, so that the stand-in removes its port link.
		/// </summary>
		private static void StopDevice(Process device)
		{
			Process.Start("kill", device.Id.ToString()).WaitForExit();
			device.WaitForExit(5000);
		}

		/// <summary>
		/// Starts (or restarts) the editor, choosing the stand-in's port and the baud rate in the
		/// port chooser as a user would.
		/// </summary>
		private static Form StartEditor(LV91017Editor.LV91017Editor app, string baud)
		{
			System.Windows.Forms.Timer aTimer = new System.Windows.Forms.Timer { Interval = 100 };
			aTimer.Tick += delegate
			{
				Form aChooser = Application.OpenForms.OfType<LV91017ComChooser>().FirstOrDefault();
				if (aChooser == null)
					return;
				aTimer.Stop();
				foreach (ComboBox aBox in Controls(aChooser).OfType<ComboBox>())
					aBox.SelectedItem = aBox.Items.Contains(Link) ? (object)Link : baud;
				Controls(aChooser).OfType<Button>().First(b => b.Text == "OK").PerformClick();
			};
			aTimer.Start();
			return app.StartApp();
		}

		private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
		{
			foreach (Control aChild in parent.Controls)
			{
				yield return aChild;
				foreach (Control aGrandChild in Controls(aChild))
					yield return aGrandChild;
			}
		}

		[Fact]
		public void WriteThenReadMemoryThroughTheEditorWindow()
		{
			using (Process aDevice = StartDevice(19200, 64))
			{
				LV91017Editor.LV91017Editor aApp = new LV91017Editor.LV91017Editor();
				try
				{
					LV91017EditorModuleForm aForm = (LV91017EditorModuleForm)StartEditor(aApp, "19200");
					aForm.ShowData(new byte[] { 0x12, 0x34, 0xAB });
					aForm.WriteMemory();
					// As a user would, give the trainer time to store the block before reading.
					Thread.Sleep(300);
					aForm.ShowData(new byte[0]);
					aForm.ReadMemory();
					byte[] aRead = aForm.GetData();
					Assert.Equal(64, aRead.Length);
					Assert.Equal(new byte[] { 0x12, 0x34, 0xAB, 0 }, aRead.Take(4).ToArray());
				}
				finally
				{
					aApp.Dispose();
					StopDevice(aDevice);
				}
			}
		}

		/// <summary>
		/// In base 10, 300 or an empty cell is answered as a value that is not a byte, and nothing
		/// is written.
		/// </summary>
		[Fact]
		public void ValueOutOfByteRangeOrEmptyIsAnsweredAndNothingIsWritten()
		{
			using (Process aDevice = StartDevice(19200, 4))
			{
				LV91017Editor.LV91017Editor aApp = new LV91017Editor.LV91017Editor();
				System.Windows.Forms.Timer aCloser = new System.Windows.Forms.Timer { Interval = 100 };
				try
				{
					LV91017EditorModuleForm aForm = (LV91017EditorModuleForm)StartEditor(aApp, "19200");
					aForm.ShowData(new byte[] { 1, 2, 3, 4 });
					Controls(aForm).OfType<RadioButton>().First(b => b.Text == "10").Checked = true;
					TextBox aCell = Controls(aForm).OfType<TextBox>().First(c => c.Text == "001");
					string aShown = null;
					aCloser.Tick += delegate
					{
						foreach (Form aBox in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
						{
							// Mono's MessageBox form keeps its text in this field.
							aShown = (string)aBox.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(aBox);
							aBox.Close();
						}
					};
					aCloser.Start();
					foreach (string aValue in new[] { "300", "" })
					{
						aShown = null;
						aCell.Text = aValue;
						aForm.WriteMemory();
						Assert.Equal("A value in the table is not a byte.", aShown);
					}
					Assert.Equal(new byte[4], ((LV91017EditorModule)aApp.CurrentModule).Download());
				}
				finally
				{
					aCloser.Dispose();
					aApp.Dispose();
					StopDevice(aDevice);
				}
			}
		}

		/// <summary>
		/// A read waits in steps of 400000/baud ms and ends at the first step in which nothing came:
		/// at 1200 baud the 64 bytes come in 16-byte bursts 133 ms apart (the last at 400 ms), within
		/// the 333 ms step, so one read gets them all and ends one to two steps after the last.
		/// The port and baud chosen stay in the settings across a restart, which reopens the port.
		/// </summary>
		[Fact]
		public void ReadEndsAfterTheQuietGapOfTheBaudRateAndThePortSettingsSurviveARestart()
		{
			using (Process aDevice = StartDevice(1200, 64))
			{
				LV91017Editor.LV91017Editor aApp = new LV91017Editor.LV91017Editor();
				try
				{
					StartEditor(aApp, "1200");
					Stopwatch aWatch = Stopwatch.StartNew();
					byte[] aRead = ((LV91017EditorModule)aApp.CurrentModule).Download();
					aWatch.Stop();
					Assert.Equal(64, aRead.Length);
					Assert.InRange(aWatch.ElapsedMilliseconds, 400 + 333, 400 + 2 * 333 + 400);

					StartEditor(aApp, "1200");
					Assert.Equal(Link, aApp.Settings[(int)LV91017Settings.Setting.ComNumber].Value);
					Assert.Equal(LV91017Settings.BaudRate.Baud1200, aApp.Settings[(int)LV91017Settings.Setting.BaudRate].Value);
					Assert.Equal(64, ((LV91017EditorModule)aApp.CurrentModule).Download().Length);
				}
				finally
				{
					aApp.Dispose();
					StopDevice(aDevice);
				}
			}
		}

		/// <summary>
		/// Options writes the language under the editor's key, which the next start reads back.
		/// </summary>
		[Fact]
		public void LanguageChosenInTheSettingsIsStoredForTheNextStart()
		{
			string aSaved = LVApp.getLanguageFromFile("LV91017Editor");
			LV91017Editor.LV91017Editor aApp = new LV91017Editor.LV91017Editor();
			try
			{
				aApp.Settings[(int)LV91017Settings.Setting.Language].Value = "fr";
				Assert.Equal("fr", LVApp.getLanguageFromFile("LV91017Editor"));
			}
			finally
			{
				LVApp.setLanguageToFile("LV91017Editor", aSaved ?? "en");
				Localization.LVLanguage.SetLanguage("en");
				aApp.Dispose();
			}
		}
	}
}
