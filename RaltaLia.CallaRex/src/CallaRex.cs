/*
 * Runs the application as a single instance. Main takes a process snapshot and counts the
 * processes whose executable name matches this assembly's file name. With one match it builds a
 * CallaRex app and runs its message loop; with two it brings the existing window to the front. The
 * constructor loads settings and registers CallaRexModule, and Dispose saves them again before
 * ending the message loop. Startup exceptions are written to a crash-log file under the roaming
 * application-data folder and reported in a message box.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using RaltaLia;
using RaltaLia.Windows.Forms;


using System.Collections.Generic;
using System.Reflection;
using RaltaLia.SoftwareUpdaterClient;
using RaltaLia.Localization;
using RaltaLia.Windows.GuiComponents;
namespace RaltaLia.CallaRex
{
	class CallaRex : LVModularApp
	{
		public CallaRex()
		{
			this.mSettings = new CallaRexSettings();				
			// Settings are read through an LVXmlSettingsPersistor here and written back through a
			// new one in Dispose.
			this.mSettings.Load(new LVXmlSettingsPersistor());							
			this.mModules.Add(LVModule.GetModuleInfo(typeof(CallaRexModule) ));			
		}

		public override void Dispose()
		{
			// Settings are saved before base teardown and before Application.Exit ends the loop
			// that Main started with Application.Run.
			this.mSettings.Save(new LVXmlSettingsPersistor());				
			base.Dispose();
			GC.WaitForPendingFinalizers();			
			System.Windows.Forms.Application.Exit();			            
		}
		
		public static CallaRex GetApp()
		{
			// The cast assumes LVApp returns the instance registered for the CallaRex type.
			return (CallaRex)RaltaLia.LVApp.GetApp(typeof(CallaRex));
		}
		#region LVApp Member

		[STAThread]
		private static void Main(string[] args)
		{
			string assemblyName = "";

			Process proc = Process.GetCurrentProcess();
			ArrayList list = new ArrayList();
			IntPtr handle = IntPtr.Zero;
			RaltaLia.Win32.PROCESSENTRY32 pe = new RaltaLia.Win32.PROCESSENTRY32();
			// The Toolhelp API requires dwSize to hold the structure size before Process32First is
			// called.
			pe.dwSize = (uint)Marshal.SizeOf(typeof(RaltaLia.Win32.PROCESSENTRY32));
			try
			{
				assemblyName = Assembly.GetExecutingAssembly().CodeBase;
				assemblyName = assemblyName.Substring(assemblyName.LastIndexOf("/") + 1);
				handle = Win32.CreateToolhelp32Snapshot((uint)Win32.SnapshotFlags.Process, 0);
				// Process32First returns the first entry and Process32Next starts from the second,
				// so the first entry is checked separately here.
				Win32.Process32First(handle, ref pe);
				if (pe.szExeFile == assemblyName)
					list.Add(pe.th32ProcessID);
				while (Win32.Process32Next(handle, ref pe) != 0)
				{
					// A process named CallaRex.vshost.exe also counts as an instance, and names in
					// the loop are compared case-insensitively.
					if (pe.szExeFile.ToLower() == "CallaRex.vshost.exe".ToLower())
					{
						list.Add(pe.th32ProcessID);
					}
					else if (pe.szExeFile.ToLower() == assemblyName.ToLower())
					{
						list.Add(pe.th32ProcessID);
					}
				}
				Win32.CloseHandle(handle);
				// A count of 1 means only this process is running. Counts above 2 match neither
				// branch, so Main returns without starting anything.
				if (list.Count == 1)
				{
					CallaRex app = new CallaRex();

					// Only a single argument equal to "-lvqcmode" in any case switches the mode,
					// and any other arguments are ignored.
					if (args.Length == 1)
					{
						if (args[0].ToLower() == "-lvqcmode")
						{
							app.programMode = ExecutingMode.LVQCMode;
						}
					}

					// The language is only changed when the lookup returns non-null; otherwise the
					// current language stays in effect.
					if (LVApp.getLanguageFromFile("CALLAREX") != null)
					{
						LVLanguage.SetLanguage(LVApp.getLanguageFromFile("CALLAREX"));
					}

					// These splash calls run before the update check and before StartApp.
					CallaRexSplasher.Show();
					CallaRexSplasher.SetMinimumTime(3000);
					CallaRexSplasher.Close();

					FileVersionInfo fileVersionInfo =
						FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
					// Product name and version come from the version resource of the running
					// executable.
					LVSoftwareUpdater.CheckForUpdate(false,fileVersionInfo.ProductName,fileVersionInfo.ProductVersion);
					
					// This inner handler covers resource setup, StartApp and the whole message
					// loop. Failures before this point go to the outer handler.
					try
					{
						LVLanguage.InitializeResourceManager();
						// When StartApp returns null, Main returns without running a message loop.
						if(app.StartApp() != null)
						{
							LVMessagePopper.SetMessage(LVLanguage.GetText("LKEY_132", Assembly.GetExecutingAssembly()));
							LVMessagePopper.Close();
							System.Windows.Forms.Application.Run(app.ApplicationContext);
						}						
					}
					catch (Exception ex2)
					{
						StringBuilder sustainmentCrashLogSb = new StringBuilder();
						sustainmentCrashLogSb.AppendLine("Date : " + DateTime.Now.ToString());
						sustainmentCrashLogSb.AppendLine("---------------------------------------");
						sustainmentCrashLogSb.AppendLine("Exception Message : " + ex2.Message);
						sustainmentCrashLogSb.AppendLine("---------------------------------------");
						sustainmentCrashLogSb.AppendLine("Target Site : " + (ex2.TargetSite == null ? "" : ex2.TargetSite.ToString()));
						sustainmentCrashLogSb.AppendLine("---------------------------------------");
						sustainmentCrashLogSb.AppendLine("Inner Exception : " + (ex2.InnerException == null ? "" : ex2.InnerException.ToString()));
						sustainmentCrashLogSb.AppendLine("---------------------------------------");
						sustainmentCrashLogSb.AppendLine("Source : " + ex2.Source);
						sustainmentCrashLogSb.AppendLine("---------------------------------------");
						sustainmentCrashLogSb.AppendLine("Stack Trace : " + ex2.StackTrace);
						sustainmentCrashLogSb.AppendLine("---------------------------------------");
						sustainmentCrashLogSb.AppendLine("Data : " + (ex2.Data == null ? "" : ex2.Data.ToString()));
						sustainmentCrashLogSb.AppendLine("---------------------------------------");
						
						// Save crash log to file
						string appDataCrashLogPath = @System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Zallevia Didactic\Error Log.txt";
						// WriteAllText replaces any earlier log. If it throws here, that exception
						// goes to the outer catch.
						File.WriteAllText(appDataCrashLogPath, sustainmentCrashLogSb.ToString());
						
						StringBuilder errorSb = new StringBuilder();
						errorSb.AppendLine(RaltaLia.CallaRex.Resources.Translation.Strings.ErrorText);
						errorSb.AppendLine();
						errorSb.AppendLine(RaltaLia.CallaRex.Resources.Translation.Strings.LogFileNotice + " \"" + appDataCrashLogPath + "\".");

						// Show error message to the user

						System.Windows.Forms.MessageBox.Show(errorSb.ToString(),
							RaltaLia.CallaRex.Resources.Translation.Strings.ErrorTitle,
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, System.Windows.Forms.MessageBoxDefaultButton.Button1);


						Trace.WriteLine(ex2.ToString());
					}
				}
				else if(list.Count == 2)
				{
					// Finds an entry that is not this process. The process id is used only for
					// that check, because the window itself is found by its title.
					for (int i = 0; i < list.Count; i++)
					{
						if ((uint)list[i] != proc.Id)
						{
							// FindWindow matches on the window title "CALLAREX", so the window is
							// found only while it keeps that title.
							int windowHandle = Win32.FindWindow(null, "CALLAREX");
							Win32.ShowWindow((uint)windowHandle, 5);
							Win32.SetForegroundWindow((uint)windowHandle);
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Catches failures from the snapshot, the app constructor, language setup, the
				// splash calls and the update check, and writes the same log layout as the inner
				// handler.
				StringBuilder sustainmentCrashLogSb = new StringBuilder();
				sustainmentCrashLogSb.AppendLine("Date : " + DateTime.Now.ToString());
				sustainmentCrashLogSb.AppendLine("---------------------------------------");
				sustainmentCrashLogSb.AppendLine("Exception Message : " + ex.Message);
				sustainmentCrashLogSb.AppendLine("---------------------------------------");
				sustainmentCrashLogSb.AppendLine("Target Site : " + (ex.TargetSite == null ? "" : ex.TargetSite.ToString()));
				sustainmentCrashLogSb.AppendLine("---------------------------------------");
				sustainmentCrashLogSb.AppendLine("Inner Exception : " + (ex.InnerException == null ? "" : ex.InnerException.ToString()));
				sustainmentCrashLogSb.AppendLine("---------------------------------------");
				sustainmentCrashLogSb.AppendLine("Source : " + ex.Source);
				sustainmentCrashLogSb.AppendLine("---------------------------------------");
				sustainmentCrashLogSb.AppendLine("Stack Trace : " + ex.StackTrace);
				sustainmentCrashLogSb.AppendLine("---------------------------------------");
				sustainmentCrashLogSb.AppendLine("Data : " + (ex.Data == null ? "" : ex.Data.ToString()));
				sustainmentCrashLogSb.AppendLine("---------------------------------------");
				
				// Save crash log to file
				string appDataCrashLogPath = @System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Zallevia Didactic\Error Log.txt";
				File.WriteAllText(appDataCrashLogPath, sustainmentCrashLogSb.ToString());
				
				StringBuilder errorSb = new StringBuilder();
				errorSb.AppendLine(RaltaLia.CallaRex.Resources.Translation.Strings.ErrorText);
				errorSb.AppendLine();
				errorSb.AppendLine(RaltaLia.CallaRex.Resources.Translation.Strings.LogFileNotice + " \"" + appDataCrashLogPath + "\"."	);

				// Show error message to the user

				System.Windows.Forms.MessageBox.Show(errorSb.ToString(),
					RaltaLia.CallaRex.Resources.Translation.Strings.ErrorTitle,
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, System.Windows.Forms.MessageBoxDefaultButton.Button1);


				Trace.WriteLine(ex.ToString());
			}
		}
		#endregion

		private void LoadXMLSettings()
		{
		}
	}
}
