/*
 * Shows a small launcher form with one button per name in DIALOGS. A button click, or the first
 * command-line argument once the form is shown, goes through Open, which builds the named dialog
 * and fills it with data made on the spot. The probe tool window and the schematic document are
 * kept in fields, so opening them again reuses the same windows. Clicking a probe in the tool
 * window drags it onto the schematic, but only while the schematic is open. The language resources
 * are set up before any form is built.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Windows.IO;

namespace RaltaLia.Examples
{
	/// <summary>
	/// Opens the dialogs of RaltaLia.Windows.IO and RaltaLia.Windows that no program of the suite
	/// opens, on data made here: one button per dialog, or the dialog named on the command line
	/// (e.g. "DialogsExample.exe LVProbeToolBar").
	/// </summary>
	public class DialogsExample : Form
	{
		/// <summary>
		/// Each name is both a button caption and a case label in Open, so a new entry needs a
		/// matching case. A name with no case does nothing.
		/// </summary>
		private static readonly string[] DIALOGS = { "TableForm", "ByteTableForm", "ChooseMatrixForm", "SaveMatrixForm",
			"LVFunctSelector", "LVPswdDlg", "LVPrintDocSelector", "LVProbeToolBar", "LVTpDrawingDocument" };

		/// <summary>
		/// Built on first use by GetProbeToolBar, then reused.
		/// </summary>
		private LVProbeToolBar mProbeToolBar;
		/// <summary>
		/// Rebuilt by Open after the user closes it, because it is then disposed.
		/// </summary>
		private SchematicDocument mSchematic;

		[STAThread]
		public static void Main(string[] args)
		{
			LVLanguage.InitializeResourceManager();
			DialogsExample aForm = new DialogsExample();
			if (args.Length > 0)
				aForm.Shown += delegate { aForm.Open(args[0]); };
			Application.Run(aForm);
		}

		public DialogsExample()
		{
			Text = "RaltaLia dialogs";
			// The height gives 30 pixels per button plus a margin. With nine dialogs that is 30 ×
			// 9 + 10 = 280.
			ClientSize = new Size(220, 30 * DIALOGS.Length + 10);
			for (int i = 0; i < DIALOGS.Length; i++)
			{
				Button aButton = new Button();
				aButton.Text = DIALOGS[i];
				aButton.Bounds = new Rectangle(10, 10 + 30 * i, 200, 25);
				// The dialog name is read back from the sender's Text, so the handler never uses
				// the loop variable.
				aButton.Click += delegate(object sender, EventArgs e) { Open(((Button)sender).Text); };
				Controls.Add(aButton);
			}
		}

		private void Open(string paramDialog)
		{
			switch (paramDialog)
			{
				case "TableForm":
					TableForm aTable = new TableForm();
					ArrayList aRows = new ArrayList();
					for (int i = 0; i < 10; i++)
						aRows.Add(new ArrayList(new double[] { i, Math.Sin(i / 3.0), Math.Cos(i / 3.0) }));
					aTable.StoreData(aRows);
					aTable.ShowTable();
					break;
				case "ByteTableForm":
					ByteTableForm aBytes = new ByteTableForm();
					int[] aData = new int[64];
					for (int i = 0; i < aData.Length; i++)
						aData[i] = (i * 37) & 0xFF;
					aBytes.StoreData(aData);
					aBytes.DataReadOnly = false;
					// When the dialog opens a file, the file's bytes are widened to int and
					// replace the table's data.
					aBytes.OpenFile += delegate { aBytes.StoreData(Array.ConvertAll(aBytes.OpenedData, b => (int)b)); };
					aBytes.ShowTable();
					break;
				case "ChooseMatrixForm":
					// The temporary file is overwritten on every open. The writer creates it with
					// a 2 × 3 variable "ramp", and the appender then adds a 1 × 3 variable
					// "noise".
					string aFile = Path.Combine(Path.GetTempPath(), "DialogsExample.mat");
					new MatFileIO.MatFileWriter(aFile, "DialogsExample").WriteVar("ramp", new double[] { 1, 2, 3, 4, 5, 6 }, 2, 3);
					new MatFileIO.MatFileAppender(aFile).AppendVar("noise", new double[] { 0.1, -0.2, 0.05 }, 1, 3);
					ChooseMatrixForm aChoose = new ChooseMatrixForm();
					// Every variable listed in the file is offered as a choice.
					foreach (MatFileIO.VarInfo aVar in new MatFileIO.MatFileReader(aFile).GetVarInfoList())
						aChoose.AddMatrix(aVar);
					aChoose.ShowDialog(this);
					break;
				case "SaveMatrixForm":
					new SaveMatrixForm().ShowDialog(this);
					break;
				case "LVFunctSelector":
					LVModule.ModuleInfo[] aModules = { LVModule.GetModuleInfo(typeof(PowerMeterModule)),
						LVModule.GetModuleInfo(typeof(SWRMeterModule)), LVModule.GetModuleInfo(typeof(SmithChartModule)) };
					LVFunctSelector aSelector = new LVFunctSelector(aModules);
					aSelector.ShowDialog(this);
					// The title changes only when a module was chosen.
					if (aSelector.SelectedFunctionality != null)
						Text = aSelector.SelectedFunctionality.Name;
					break;
				case "LVPswdDlg":
					// No password is stored: the dialog checks against the encryption of a value
					// nobody knows, so it refuses every entry and gives up after the third.
					Form aSettings = new Form();
					aSettings.Text = "Settings";
					LVPswdDlg aPassword = new LVPswdDlg("CALLAREX", RaltaLia.Util.LVXmlFileSettings.EncryptValue(Guid.NewGuid().ToString()));
					aPassword.ShowDialog(aSettings);
					// It owns the message boxes it showed: disposed here, not by Mono's finalizers.
					aPassword.Dispose();
					// The same key as the dialog is used; the result is shown in the title.
					Text = "CD present: " + LVPswdDlg.CheckAppCD("CALLAREX");
					break;
				case "LVPrintDocSelector":
					LVPrintDocSelector aPrint = new LVPrintDocSelector();
					aPrint.Documents = new string[] { "Schematic", "Settings", "Data table" };
					aPrint.ShowDialog(this);
					break;
				case "LVProbeToolBar":
					GetProbeToolBar().Show();
					break;
				case "LVTpDrawingDocument":
					if (mSchematic == null || mSchematic.IsDisposed)
						mSchematic = new SchematicDocument();
					mSchematic.Show();
					mSchematic.AutoFitDrawingFirstTime();
					GetProbeToolBar().Show();
					break;
			}
		}

		/// <summary>
		/// Probe tool window with two probes; a picked probe is dragged onto the schematic.
		/// </summary>
		private LVProbeToolBar GetProbeToolBar()
		{
			// Built once; later calls return the same window.
			if (mProbeToolBar != null)
				return mProbeToolBar;
			mProbeToolBar = new LVProbeToolBar();
			// Each probe pairs a colour with an instrument: two scope probes and one power meter
			// probe.
			mProbeToolBar.AddProbe(MakeImage(Color.Red, 32), LVInstruments.Scope);
			mProbeToolBar.AddProbe(MakeImage(Color.Blue, 32), LVInstruments.Scope);
			mProbeToolBar.AddProbe(MakeImage(Color.Green, 32), LVInstruments.PowerMeter);
			mProbeToolBar.ProbeClicked += delegate(object sender, EventArgs e)
			{
				// Ignored when no schematic is open. The ID is read from e after casting it to
				// LVProbeEventArgs.
				if (mSchematic != null && !mSchematic.IsDisposed)
					mSchematic.DragProbe(((LVProbeEventArgs)e).ID);
			};
			return mProbeToolBar;
		}

		/// <summary>
		/// Draws a white square with a filled circle inset by 2 pixels on each side. For example,
		/// size 32 gives a 28-pixel circle at (2, 2).
		/// </summary>
		private static Bitmap MakeImage(Color paramColor, int paramSize)
		{
			Bitmap aImage = new Bitmap(paramSize, paramSize);
			using (Graphics g = Graphics.FromImage(aImage))
			{
				g.Clear(Color.White);
				using (Brush aBrush = new SolidBrush(paramColor))
					g.FillEllipse(aBrush, 2, 2, paramSize - 4, paramSize - 4);
			}
			return aImage;
		}

		/// <summary>
		/// Modules offered by the module selector; their icons are in Properties/Resources.resx.
		/// </summary>
		private class PowerMeterModule { }
		private class SWRMeterModule { }
		private class SmithChartModule { }

		/// <summary>
		/// A small RF schematic with two test points (TP1, TP2), written to a temporary XML file.
		/// </summary>
		private class SchematicDocument : LVTpDrawingDocument
		{
			/// <summary>
			/// Test points TP1 and TP2 are 10-pixel red ellipses centred on the ends of the line
			/// from (100, 65) to (200, 65). For example, TP1 spans x from 95 to 105.
			/// </summary>
			private const string XML = "<drawing><layer name=\"schematic\"><zoomFactor value=\"1\"/>"
				+ "<rectangle id=\"1\" name=\"VCO\" x=\"20\" y=\"40\" width=\"80\" height=\"50\" fill=\"LightYellow\"/>"
				+ "<text id=\"2\" name=\"VCOText\" x=\"35\" y=\"55\">VCO</text>"
				+ "<line id=\"3\" x1=\"100\" y1=\"65\" x2=\"200\" y2=\"65\"/>"
				+ "<ellipse id=\"4\" name=\"Load\" x=\"200\" y=\"40\" width=\"50\" height=\"50\" fill=\"LightBlue\"/>"
				+ "<ellipse id=\"1\" name=\"TP1\" x=\"95\" y=\"60\" width=\"10\" height=\"10\" fill=\"Red\"/>"
				+ "<ellipse id=\"2\" name=\"TP2\" x=\"195\" y=\"60\" width=\"10\" height=\"10\" fill=\"Red\"/>"
				+ "</layer></drawing>";

			public SchematicDocument()
			{
				Text = "Schematic";
				FormBorderStyle = FormBorderStyle.Sizable;
				// Every new document rewrites the same temporary file.
				mXmlPath = Path.Combine(Path.GetTempPath(), "DialogsExample.xml");
				File.WriteAllText(mXmlPath, XML);
				InitializeControl();
				// These are 24-pixel versions of the tool window's probes, in the same order, with
				// the same colours and instruments.
				LoadProbes(new LVInteractiveDisplayPanel.LVProbeImage[] {
					new LVInteractiveDisplayPanel.LVProbeImage(MakeImage(Color.Red, 24), LVInstruments.Scope),
					new LVInteractiveDisplayPanel.LVProbeImage(MakeImage(Color.Blue, 24), LVInstruments.Scope),
					new LVInteractiveDisplayPanel.LVProbeImage(MakeImage(Color.Green, 24), LVInstruments.PowerMeter) });
			}
		}
	}
}
