/*
 * Connects the editor's application settings to a serial-port acquisition object. Initialize
 * builds the LV91017ComPortAcq, publishes the available port names and shows a chooser. Only when
 * the user confirms are the chosen port and baud rate written to the settings, the port opened and
 * the editor form added. Handlers subscribed in the constructor copy port-name and baud-rate
 * changes into acq's fields, which take effect the next time InitializeAcq runs. Upload and
 * Download pass bytes straight through, with the read poll interval scaled from the baud rate.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Instruments;
using RaltaLia.Localization;

namespace RaltaLia.LV91017Editor
{
    // used to transfer an instrument module
    public class LV91017EditorModule : LVModule, IInitializable
    {
		/// <summary>
		/// Ids into the application Settings collection; OnSettingsChanged switches on the same
		/// ids.
		/// </summary>
		private const int PortNameSetting  = 1;
		private const int PortNamesSetting = 2;
		private const int BaudRateSetting  = 3;

		/// <summary>
		/// Stays null until the chooser dialog is confirmed, which is why the handlers test it
		/// before changing the cursor.
		/// </summary>
		protected LV91017EditorModuleForm mModuleForm;
        protected I91017Acq       acq;

		public LV91017EditorModule() : base()
		{
			LVSetting  setting;

			// get setting from config
			setting = ((LVApp)LV91017Editor.GetApp()).Settings[PortNameSetting];
			// Only port name and baud rate are watched; the port-name list is written by
			// Initialize but not observed here.
			setting.SettingChanged += new EventHandler(OnSettingsChanged);

			// get setting from config
			setting = ((LVApp)LV91017Editor.GetApp()).Settings[BaudRateSetting];
			setting.SettingChanged += new EventHandler(OnSettingsChanged);
		}

		#region "Events"
		public void OnSettingsChanged(object sender, EventArgs args)
		{
			// Setting ids other than these two pass through the switch with no effect.
			switch (((LVSetting)sender).Id)
			{
				case PortNameSetting:
					// invalidate current instrument module connection
					if (mModuleForm != null)
						mModuleForm.Cursor = Cursors.WaitCursor;

					// acq is null before Initialize, so changes arriving earlier are not stored;
					// the cast assumes the serial implementation.
					if (acq != null)
						((LV91017ComPortAcq)acq).ComPort = ((string)((LVSetting)sender).Value).ToString();

					if (mModuleForm != null)
						mModuleForm.Cursor = Cursors.Default;

					break;
  			
				case BaudRateSetting:
					// invalidate current instrument module connection
					if (mModuleForm != null)
						mModuleForm.Cursor = Cursors.WaitCursor;
  	
					// The setting holds an LV91017Settings.BaudRate value, cast to int; only the
					// stored field changes, not an already open port.
					if (acq != null)
                        ((LV91017ComPortAcq)acq).BaudRate = (int)((LV91017Settings.BaudRate)((LVSetting)sender).Value);

					if (mModuleForm != null)
						mModuleForm.Cursor = Cursors.Default;

					break;
			}
		}
		#endregion

		public override void Dispose()
		{
			// Closes the port before base cleanup runs.
			acq.FinalizeAcq();
			base.Dispose();
		}

        #region IInitializable Members

		public int Initialize()
		{
            // Created before the settings are written below, so when the change handlers fire they
            // find a non-null acq to copy the new values into.
            acq = new LV91017ComPortAcq();

			// get com ports
			string[] comPorts = LV91017ComPortAcq.SerialPortNames;
			LVSetting setting = ((LVApp)LV91017Editor.GetApp()).Settings[PortNamesSetting];
			setting.Value = comPorts;
            
            // display app main form
            var mForm = new LV91017ComChooser();
            // set icon
            Stream IconStream = Assembly.GetAssembly(GetType()).GetManifestResourceStream("RaltaLia.LV91017Editor.Resources.App.ico");
            System.Drawing.Icon Icon = new System.Drawing.Icon(IconStream);
            mForm.Icon = Icon;
			mForm.SetComPortNames(comPorts);

            if (mForm.ShowDialog() == DialogResult.OK)
            {
				// update settings
				setting = ((LVApp)LV91017Editor.GetApp()).Settings[PortNameSetting];
				// Written before InitializeAcq so that, through OnSettingsChanged, acq holds the
				// chosen port and baud rate when the port opens.
				setting.Value = mForm.ComPortName;
				setting = ((LVApp)LV91017Editor.GetApp()).Settings[BaudRateSetting];
				setting.Value = mForm.BaudRate;

				InitializeAcq();

				// add user controls
				mModuleForm = new LV91017EditorModuleForm();
				mControls.Add(mModuleForm);				
			}

			// Returns 0 whether or not the dialog was confirmed.
			return (0);
		}

		public void Upload(byte[] data)
		{
			acq.Write(data);
		}

		public byte[] Download()
        {
		    int baudRate = (int) ((LVApp)LV91017Editor.GetApp()).Settings[BaudRateSetting].Value;
            // Poll interval is 400000 / baud ms, truncated: 19200 baud gives 20 ms, 9600 gives 41
            // ms, so slower lines wait longer before a reply counts as finished.
            return (acq.Read((int)(400000f / baudRate)));
		}

        #endregion

        public override void StartInstrument(Type instrument)
        {
        }

		protected override void InitializeAcq()
		{
			// Copies acq's stored settings onto its port and opens it.
			acq.InitializeAcq();
		}

		#region "Instrument override"
        protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri)
        {
        }

		protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
		{
		}
		
        protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
        {
        }
		#endregion		
	}
}
