/*
 * Starts the editor as a single-instance Windows Forms application. Main takes a Toolhelp process
 * snapshot and collects the IDs of every process whose executable name equals this assembly's file
 * name. If more than one is found, the user either kills the others and continues, or brings an
 * existing instance forward and exits. Otherwise Main builds the app (which creates its settings),
 * applies any language stored in a file, and calls StartApp. StartApp creates and initializes the
 * module and picks its main form, and Main then runs the message loop on the resulting
 * ApplicationContext.
 */
using System;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Localization;

namespace RaltaLia.LV91017Editor
{
    public class LV91017Editor : LVModularApp
    {
        #region Constructor(s)

        /// <summary>
        /// Initialize a new instance of the LV91017Editor class.
        /// </summary>
        public LV91017Editor() : base()
        {
            mSettings = new LV91017Settings();
        }

        

        /// <summary>
        /// Hides the base GetApp so callers receive the derived type; the cast throws if the object
        /// GetDerivedApp returns is not an LV91017Editor.
        /// </summary>
        public static new LV91017Editor GetApp()
        {
            return (LV91017Editor)GetDerivedApp(typeof(LV91017Editor));
        }

        #endregion


        #region Override(s)

        /// <summary>
        /// Start the application.
        /// </summary>
        /// <returns>The main Form or null</returns>
        public override Form StartApp()
        {
            // Lets StartApp be called again: the old module is disposed and pending finalizers are
            // run before the replacement module is built.
            if (mCurrentModule != null)
            {
                mCurrentModule.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            // The module must be initialized through IInitializable before its Controls are
            // scanned for the main form.
            mCurrentModule = new LV91017EditorModule();
            ((IInitializable)mCurrentModule).Initialize();
            

            // The first LVModuleForm child becomes the main form; if none exists, mMainForm keeps
            // its previous value, which is null on a first start, so Main skips the message loop.
            foreach (Control c in CurrentModule.Controls)
            {
                if (c is RaltaLia.Windows.GuiComponents.LVModuleForm)
                {
                    mMainForm = (Form)c;
                    // On a restart the existing context is reused by swapping its MainForm and
                    // showing it; on a first start a new context is created around the form.
                    if (ApplicationContext != null)
                    {
                        ApplicationContext.MainForm = mMainForm;
                        ApplicationContext.MainForm.Show();
                    }
                    else
                        ApplicationContext = new ApplicationContext(mMainForm);

                    break;
                }
            }

            return mMainForm;
        }

        #endregion

        #region Main ...

        /// <summary>
        /// Windows Forms requires the UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            /// Empêcher que l'application soit exécutée plusieurs fois simultanément.
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            System.Collections.ArrayList processId = new System.Collections.ArrayList();
            int currentAppWindow;
            IntPtr snapshot = IntPtr.Zero;
            string path = "";
            Win32.PROCESSENTRY32 processInfo = new Win32.PROCESSENTRY32();
            // The Toolhelp API requires dwSize to hold the structure size before Process32First is
            // called.
            processInfo.dwSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(Win32.PROCESSENTRY32));

            path = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
            path = path.Substring(path.LastIndexOf("/") + 1);
            snapshot = Win32.CreateToolhelp32Snapshot((uint)Win32.SnapshotFlags.Process, 0);
            // Process32First fills the first entry, so that entry is checked before the loop;
            // Process32Next then returns zero when the list is exhausted.
            Win32.Process32First(snapshot, ref processInfo);

            if (processInfo.szExeFile == path)
                processId.Add(processInfo.th32ProcessID);

            while (Win32.Process32Next(snapshot, ref processInfo) != 0)
            {
                if (processInfo.szExeFile == path)
                    processId.Add(processInfo.th32ProcessID);
            }
            Win32.CloseHandle(snapshot);

            // The list includes this process itself, so a count above one means another instance
            // is running.
            if (processId.Count > 1)
            {
                DialogResult result = MessageBox.Show(LVLanguage.GetText("LKEY_63", typeof(LV91017Editor)), LVLanguage.GetText("LKEY_62", typeof(LV91017Editor)), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        // Kills every matching process except this one, then falls through to
                        // start normally; any exception shows a message and ends this instance
                        // without starting.
                        System.Diagnostics.Process currentProc = System.Diagnostics.Process.GetCurrentProcess();
                        for (int i = 0; i < processId.Count; i++)
                        {
                            // The list holds boxed uint values, so each must be unboxed as uint
                            // before any conversion to int.
                            if ((uint)processId[i] != currentProc.Id)
                            {
                                System.Diagnostics.Process proc = System.Diagnostics.Process.GetProcessById((int)(uint)processId[i]);
                                proc.Kill();
                            }
                            
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(LVLanguage.GetText("LKEY_65", typeof(LV91017Editor)), LVLanguage.GetText("LKEY_64", typeof(LV91017Editor)), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else
                {
                    // Finds the first other instance's main window by its title, shows it
                    // (SW_SHOW) and brings it to the foreground, then exits without starting a new
                    // instance.
                    for (int i = 0; i < processId.Count; i++)
                    {
                        if ((uint)processId[i] != current.Id)
                        {
                            System.Diagnostics.Process proc = System.Diagnostics.Process.GetProcessById((int)(uint)processId[i]);
                            currentAppWindow = Win32.FindWindow(null, proc.MainWindowTitle);
                            Win32.ShowWindow((uint)currentAppWindow, 5);
                            Win32.SetForegroundWindow((uint)currentAppWindow);
                            return;
                        }
                    }



                    // Reached only if no listed ID differs from this process; the instance still
                    // exits.
                    return;
                }
            }
            /// Empêcher que l'application soit exécutée plusieurs fois simultanément.

            try
            {
                // A language saved by the settings' Language handler under the same key overrides
                // the default before the UI is built.
                LV91017Editor app = new LV91017Editor();
                LVLanguage.InitializeResourceManager();
                if (LVApp.getLanguageFromFile("LV91017Editor") != null)
                    LVLanguage.SetLanguage(LVApp.getLanguageFromFile("LV91017Editor"));
                Form f = app.StartApp();
                // A null form means no LVModuleForm was found, so no message loop runs and Main
                // ends.
                if (f != null)
                {
                    Application.Run(app.ApplicationContext);
                }
            }
            catch (Exception e)
            {
                // Any startup or runtime exception is reported through a service-notification
                // message box, and its message is written to the trace output.
                MessageBox.Show(LVLanguage.GetText("LKEY_66", System.Reflection.Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_65", System.Reflection.Assembly.GetExecutingAssembly()), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                System.Diagnostics.Trace.WriteLine(e.Message);
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();

        }
        #endregion



    }
}
