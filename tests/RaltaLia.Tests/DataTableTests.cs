/*
 * Drives the data table program's main form inside the test process and checks each result by
 * reading its grid back. The form is built once on first use and kept in static fields, while each
 * test starts a new table through File.New. Private command handlers are called by reflection
 * through Call, whose timer closes any message box a command raises so the call can return.
 * Dialogs are answered by Answer's polling timer, which must be armed before the command that
 * opens them. Readings reach the table through a proxy whose AskingData hook reports sReading.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.CallaRex.LVDataTableMW;
using RaltaLia.Instruments.LVDataTable;
using RaltaLia.Windows.GuiComponents;
using Xunit;
using static RaltaLia.Tests.MessageLoop;

namespace RaltaLia.Tests
{
	/// <summary>
	/// Data table (016, 024): one program for the class (it serves port 9185), each test on a new
	/// table; the test plays CallaRex, which hands the instruments' columns and readings over.
	/// </summary>
	[Collection("WinForms")]
	public class DataTableTests : IDisposable
	{
		/// <summary>
		/// Static because xUnit makes a new instance of the class for each test, while the program,
		/// its form and its proxy must live for the whole class.
		/// </summary>
		private static LVDataTable sApp;
		private static LVDataTableModuleForm sForm;
		private static LVDataTableFormProxy sProxy;
		/// <summary>
		/// Read by the AskingData handler when the program asks for data, so a test sets it before
		/// each record command to choose the value that is recorded.
		/// </summary>
		private static float sReading;

		private static T Field<T>(object paramObject, string paramName)
		{
			// The field must be declared on the object's own runtime type, since private fields of
			// base classes are not found this way.
			return (T)paramObject.GetType().GetField(paramName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(paramObject);
		}

		// A command's error comes in a message box: it is closed, so the test fails instead of waiting.
		private static object Call(string paramMethod, params object[] paramArgs)
		{
			// A Windows Forms timer ticks on the window's thread, so it only fires while a message
			// loop pumps, such as the modal loop of a message box opened inside the command.
			System.Windows.Forms.Timer aCloser = new System.Windows.Forms.Timer();
			aCloser.Interval = 200;
			aCloser.Tick += delegate
			{
				// The open forms are copied first because closing one changes
				// Application.OpenForms while it is being walked.
				foreach (Form aBox in new ArrayList(Application.OpenForms))
					if (aBox.GetType().Name == "MessageBoxForm")
						aBox.Close();
			};
			aCloser.Start();
			try
			{
				// The method is looked up by name alone, so it must have no overloads. A void
				// method gives null back.
				return typeof(LVDataTableModuleForm).GetMethod(paramMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sForm, paramArgs);
			}
			finally
			{
				// Disposed whether the command returns or throws, so no closer keeps running into
				// later tests.
				aCloser.Dispose();
			}
		}

		private static DataGridView Grid
		{
			get { return Field<DataGridView>(sForm, "dataGridView"); }
		}

		private static LVFileManager Files
		{
			get { return Field<LVFileManager>(sForm, "fileMgr"); }
		}

		// Answers the dialog with OK once it shows, after paramFill.
		private static void Answer(Form paramDialog, Action paramFill)
		{
			// Polls every 50 ms. It can only fire while the dialog's own modal loop pumps, which
			// is why Answer comes before the command that shows the dialog.
			System.Windows.Forms.Timer aTimer = new System.Windows.Forms.Timer();
			aTimer.Interval = 50;
			aTimer.Tick += delegate
			{
				if (paramDialog.Visible)
				{
					// Stopped before paramFill runs, so a fill that pumps messages cannot enter
					// the tick a second time.
					aTimer.Stop();
					paramFill();
					// Setting DialogResult on a modal form closes it, and ShowDialog returns OK.
					paramDialog.DialogResult = DialogResult.OK;
				}
			};
			aTimer.Start();
		}

		// The program as its Main builds it, shown, with one power meter column offered; then a
		// new, unmodified table.
		private static void NewTable()
		{
			if (sForm == null)
			{
				LVDataTableMWModule aModule = new LVDataTableMWModule(IntPtr.Zero);
				aModule.Initialize();
				sApp = new LVDataTable(aModule, "tcp://localhost:9145/CallaRexAcq.rem", "");
				sForm = (LVDataTableModuleForm)aModule.ModuleForm;
				sForm.Show();
				// RecordForm is only there once the shown form has loaded, for up to 5 s.
				Assert.True(Wait(() => sForm.RecordForm != null, 5000));
				// The proxy comes from the same factory that CallaRex would reach, and it offers
				// one enabled Power column in dBm under LVPowerMeter.
				sProxy = (LVDataTableFormProxy)new LVDataTableFactory().CreateInstance(typeof(IDataTableProxy), null);
				LVRecordSetting aPower = new LVRecordSetting("LVPowerMeter", "Power", "dBm", "");
				aPower.Enabled = true;
				sProxy.AddTableSetting("LVPowerMeter", "Power Meter", new ArrayList { aPower });
				// Each request for data is answered with one reading, then DataAdded tells the
				// table the readings are complete.
				sApp.AskingData += delegate
				{
					sProxy.AddTableData(new ArrayList { new LVRecordData("LVPowerMeter", "Power", sReading) });
					sProxy.DataAdded();
				};
			}
			// Cleared before File.New so that a table edited by the previous test is dropped
			// without a save prompt.
			Files.CurrentFile.Modified = false;
			Call("ProcessCommand", "File.New");
		}

		// As a click on the cell leaves it.
		private static void Select(int paramRow, int paramCol)
		{
			// The current cell is set first and the selection cleared afterwards, so only this
			// cell is selected when the row and column commands act on it.
			Grid.CurrentCell = Grid.Rows[paramRow].Cells[paramCol];
			Grid.ClearSelection();
			Grid.CurrentCell.Selected = true;
		}

		// The table stays unmodified between tests and after them: closing it asks nothing.
		public void Dispose()
		{
			if (sForm != null && !sForm.IsDisposed)
				Files.CurrentFile.Modified = false;
		}

		private static string Cell(int paramRow, int paramCol)
		{
			// Convert.ToString gives "" for a null value, so an empty cell compares equal to "".
			return Convert.ToString(Grid.Rows[paramRow].Cells[paramCol].Value);
		}

		[Fact]
		public void RecordAsksTheSettingsThenAddsARowOfReadingsEachTime()
		{
			NewTable();
			// With the time box unchecked the readings take column 0, and after two records the
			// current cell has moved on to row 2.
			Answer(sForm.RecordForm, delegate { Field<CheckBox>(sForm.RecordForm, "timeDataCheckBox").Checked = false; });
			sReading = 1.5f;
			Call("ProcessCommand", "Edit.RecordData");
			Assert.True(Wait(() => Cell(0, 0) != "", 5000));
			sReading = -2.25f;
			Call("ProcessCommand", "Edit.RecordData");
			Assert.True(Wait(() => Cell(1, 0) != "", 5000));

			// The header is made from the record setting's name and its unit in brackets.
			Assert.Equal("Power\n (dBm)", Grid.Columns[0].HeaderText);
			Assert.Equal(1.5f, Convert.ToSingle(Grid.Rows[0].Cells[0].Value));
			Assert.Equal(-2.25f, Convert.ToSingle(Grid.Rows[1].Cells[0].Value));
			Assert.Equal(2, Grid.CurrentCell.RowIndex);
		}

		[Fact]
		public void TimerRecordsAtOnceThenItsNumberOfReadingsWithTheTimeAndStops()
		{
			NewTable();
			LVTimerForm aTimerForm = Field<LVTimerForm>(sForm, "timerSetting");
			// Three readings one second apart, with time on. Counting the reading taken at once,
			// that fills rows 0 to 3, with the time in column 0 and the power in column 1.
			Answer(aTimerForm, delegate { aTimerForm.Number = "3"; aTimerForm.Interval = "1"; aTimerForm.TimeUnits = LVTimerForm.TimeUnitsEnum.Sec; });
			Call("ProcessCommand", "Options.TimerSettings");
			Answer(sForm.RecordForm, delegate { Field<CheckBox>(sForm.RecordForm, "timeDataCheckBox").Checked = true; });
			sReading = 3f;
			// The grid and the timer's buttons change on the window's thread only.
			bool aOffThread = false;
			// Each handler flags any change made from a thread other than the window's.
			DataGridViewCellEventHandler aCellChanged = delegate { aOffThread |= Grid.InvokeRequired; };
			EventHandler aButtonChanged = delegate { aOffThread |= sForm.InvokeRequired; };
			ToolStripButton aStart = Field<ToolStripButton>(sForm, "tsBtnTimerStart");
			Grid.CellValueChanged += aCellChanged;
			aStart.EnabledChanged += aButtonChanged;
			Call("ProcessCommand", "Options.TimerStart");
			// The start button stays disabled while the timer runs and is enabled again once it
			// stops.
			Assert.False(aStart.Enabled);
			Assert.True(Wait(() => aStart.Enabled && Cell(3, 1) != "", 10000));
			// Waits longer than the 1 s interval, so a fifth reading, if any came, would appear in
			// row 4.
			Wait(() => false, 1500);
			Grid.CellValueChanged -= aCellChanged;
			aStart.EnabledChanged -= aButtonChanged;

			Assert.False(aOffThread);

			Assert.Equal("Time\n (s)", Grid.Columns[0].HeaderText);
			Assert.Equal("", Cell(4, 1));
			Assert.Equal("0", Cell(0, 0));
			// The times start at 0 and must grow strictly from row to row.
			for (int i = 1; i < 4; i++)
				Assert.True(Convert.ToInt32(Cell(i, 0)) > Convert.ToInt32(Cell(i - 1, 0)));
			Assert.Equal(3f, Convert.ToSingle(Grid.Rows[3].Cells[1].Value));
		}

		[Fact]
		public void SavedTableOpensAgainAsTheSameTableFromTheRecentFiles()
		{
			NewTable();
			Grid.Rows[0].Cells[0].Value = "1.5";
			Grid.Rows[2].Cells[1].Value = "text";
			Select(0, 0);
			LVPropertiesForm aProperties = Field<LVPropertiesForm>(sForm, "propertiesForm");
			Answer(aProperties, delegate { aProperties.Init("Forward power", "dBm", "at the input"); });
			Call("ProcessCommand", "Edit.Properties");
			Grid.Columns[1].Width = 150;
			string aPath = Path.Combine(Path.GetTempPath(), "datatable-test.tbl");
			// MakeFile builds the file object from the grid, and the file manager then writes it
			// to aPath.
			Call("MakeFile");
			Files.SaveAs(Files.CurrentID, aPath);

			NewTable();
			Assert.Equal("", Cell(0, 0));
			Call("OpenRecentFile", Files, aPath);

			Assert.Equal("datatable-test.tbl", Files.CurrentFile.Name);
			Assert.Equal("Forward power\n (dBm)", Grid.Columns[0].HeaderText);
			Assert.Equal(150, Grid.Columns[1].Width);
			Assert.Equal("1.5", Cell(0, 0));
			Assert.Equal("text", Cell(2, 1));
			Assert.Equal("", Cell(1, 0));
			// The grid holds one more row than the table, as the 120-row table below opens with
			// 121.
			Assert.Equal(101, Grid.Rows.Count);
			// A table that has just been opened counts as unmodified.
			Assert.False(Files.CurrentFile.Modified);
		}

		[Fact]
		public void NewUnitPrefixRescalesTheColumnsValues()
		{
			NewTable();
			Grid.Rows[0].Cells[0].Value = "1500";
			Grid.Rows[1].Cells[0].Value = "-20";
			// As Cut leaves a cell.
			Grid.Rows[2].Cells[0].Value = "";
			Grid.Rows[3].Cells[0].Value = "250";
			Select(0, 0);
			LVPropertiesForm aProperties = Field<LVPropertiesForm>(sForm, "propertiesForm");
			foreach (string aUnit in new string[] { "mV", "V" })
			{
				// Going from no unit to mV leaves the numbers as they are, while mV to V divides
				// them by 1000: 1500 becomes 1.5, -20 becomes -0.02, and the empty cell stays
				// empty.
				Answer(aProperties, delegate { aProperties.Init("U", aUnit, ""); });
				Call("ProcessCommand", "Edit.Properties");
			}
			Assert.Equal(1.5f, Convert.ToSingle(Grid.Rows[0].Cells[0].Value), 4);
			Assert.Equal(-0.02f, Convert.ToSingle(Grid.Rows[1].Cells[0].Value), 4);
			Assert.Equal("", Cell(2, 0));
			Assert.Equal(0.25f, Convert.ToSingle(Grid.Rows[3].Cells[0].Value), 4);

			// V to uV multiplies by 1,000,000, so 1.5 becomes 1500000.
			Answer(aProperties, delegate { aProperties.Init("U", "uV", ""); });
			Call("ProcessCommand", "Edit.Properties");
			Assert.Equal(1500000f, Convert.ToSingle(Grid.Rows[0].Cells[0].Value), 0);
		}

		[Fact]
		public void RowsAndColumnsAreInsertedAndDeletedInATableOfMoreThan100Rows()
		{
			NewTable();
			// A table of 120 rows, written by the file manager as the program saves one.
			LVDataTableFile aFile = new LVDataTableFile();
			aFile.NbrCol = 2;
			aFile.NbrRow = 120;
			ArrayList aData = new ArrayList();
			for (int i = 0; i < 120; i++)
				aData.Add(i.ToString());
			for (int c = 0; c < 2; c++)
			{
				LVColumnInfo aInfo = new LVColumnInfo(c);
				aInfo.Label = ((char)('A' + c)).ToString();
				aFile.SetColInfo(c, aInfo);
				aFile.SetData(c, aData);
			}
			LVFileManager aManager = new LVFileManager(1, "DataTableTests");
			string aPath = Path.Combine(Path.GetTempPath(), "datatable-120.tbl");
			// A separate file manager writes the file the way the program saves one, so opening it
			// goes through the program's own reading.
			aManager.SaveAs(aManager.New(aFile), aPath);
			Call("OpenRecentFile", Files, aPath);
			Assert.Equal(121, Grid.Rows.Count);

			// A row inserted before row 10 pushes the last row out, not a row in the middle.
			Select(9, 0);
			Call("ProcessCommand", "Edit.Insert.Row");
			Assert.Equal(121, Grid.Rows.Count);
			Assert.Equal("", Cell(9, 0));
			Assert.Equal("9", Cell(10, 0));
			Assert.Equal("99", Cell(100, 0));
			Assert.Equal("118", Cell(119, 0));
			Assert.Equal("120", Grid.Rows[119].HeaderCell.Value);

			// Deleting row 111 moves the rows below up and adds an empty one at the end.
			Select(110, 0);
			Call("ProcessCommand", "Edit.Delete.Row");
			Assert.Equal(121, Grid.Rows.Count);
			Assert.Equal("110", Cell(110, 0));
			Assert.Equal("", Cell(119, 0));

			// A column inserted before B gets a free name; deleting it gives B back its place.
			Select(0, 1);
			Call("ProcessCommand", "Edit.Insert.Column");
			Assert.Equal(3, Grid.Columns.Count);
			Assert.Equal("C", Grid.Columns[1].HeaderText);
			Assert.Equal("", Cell(115, 1));
			Assert.Equal("115", Cell(115, 2));
			Select(0, 1);
			Call("ProcessCommand", "Edit.Delete.Column");
			Assert.Equal(2, Grid.Columns.Count);
			Assert.Equal("B", Grid.Columns[1].HeaderText);
			Assert.Equal("115", Cell(115, 1));
		}

		[Fact]
		public void ExportWritesLabelsModesUnitsThenTheRowsUpToTheLastValueAsTabbedText()
		{
			// The table has 25 columns, so each line ends with 24 tabs. The lines are the labels,
			// the modes, the units, then rows 0 to 2, which keeps the empty row 1 because row 2
			// holds a value.
			NewTable();
			Grid.Rows[0].Cells[0].Value = "1.5";
			Grid.Rows[2].Cells[1].Value = "7";
			Select(0, 0);
			LVPropertiesForm aProperties = Field<LVPropertiesForm>(sForm, "propertiesForm");
			Answer(aProperties, delegate { aProperties.Init("Forward power", "dBm", ""); });
			Call("ProcessCommand", "Edit.Properties");
			string aPath = Path.Combine(Path.GetTempPath(), "datatable-export.txt");
			Call("MakeExportFile");
			Field<LVDataTableExportFile>(sForm, "exportFile").Export(aPath);

			string[] aLines = File.ReadAllLines(aPath);
			Assert.Equal(6, aLines.Length);
			// The space in the label is written as a hyphen.
			Assert.StartsWith("Forward-power\tB\tC\t", aLines[0]);
			Assert.Equal(new string('\t', 24), aLines[1]);
			Assert.Equal("dBm" + new string('\t', 24), aLines[2]);
			Assert.Equal("1.5" + new string('\t', 24), aLines[3]);
			Assert.Equal(new string('\t', 24), aLines[4]);
			Assert.Equal("\t7" + new string('\t', 23), aLines[5]);
		}

		[Fact]
		public void PrintingDrawsThePagesAndGivesTheTableBackAsItWas()
		{
			NewTable();
			Grid.Rows[0].Cells[0].Value = "1.5";
			Grid.Rows[1].Cells[2].Value = "2";
			// The page is drawn on a bitmap, as a printer would be handed it: a machine without a
			// printer cannot run a PrintController.
			PrintDocument aDocument = Field<PrintDocument>(sForm, "printDocument");
			Rectangle aBounds = new Rectangle(0, 0, 850, 1100);
			bool aInked = false;
			using (Bitmap aPage = new Bitmap(aBounds.Width, aBounds.Height))
			{
				using (Graphics aGraphics = Graphics.FromImage(aPage))
				{
					aGraphics.Clear(Color.White);
					// OnBeginPrint comes before the first page, in the order PrintDocument.Print
					// uses.
					Call("OnBeginPrint", aDocument, new PrintEventArgs());
					PrintPageEventArgs aArgs;
					// Pages are capped at 100, so a document that never ends fails the assertion
					// instead of hanging.
					int aPages = 0;
					do
					{
						aArgs = new PrintPageEventArgs(aGraphics, aBounds, aBounds, aDocument.DefaultPageSettings);
						Call("OnPrintPage", aDocument, aArgs);
					}
					while (aArgs.HasMorePages && ++aPages < 100);
					Assert.False(aArgs.HasMorePages);
				}
				// Scans every second pixel from y 150 down for anything that is not white.
				for (int y = 150; y < aBounds.Height && !aInked; y += 2)
					for (int x = 0; x < aBounds.Width && !aInked; x += 2)
						aInked = aPage.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
			}

			Assert.True(aInked);
			// After printing, the grid still has its 25 columns, its labels and its values.
			Assert.Equal(25, Grid.Columns.Count);
			Assert.Equal("A", Grid.Columns[0].HeaderText);
			Assert.Equal("1.5", Cell(0, 0));
			Assert.Equal("2", Cell(1, 2));
		}

		[Fact]
		public void PreviewAfterPrintDrawsThePreviewAndLeavesThePrinterForPrint()
		{
			NewTable();
			PrintDocument aDocument = Field<PrintDocument>(sForm, "printDocument");
			// As Mono's print dialog leaves the document after File > Print > OK.
			aDocument.PrintController = new PrintControllerWithStatusDialog(new StandardPrintController());

			Assert.True(PreviewDraws(aDocument, delegate { Call("ProcessCommand", "File.PrintPreview"); }));
			// After the preview, the document's controller is not a preview one again, so a later
			// Print goes to the printer.
			Assert.False(aDocument.PrintController.IsPreview);
		}

		[Fact]
		public void ClickOnARowNumberSelectsTheRowForTheRowCommands()
		{
			NewTable();
			Grid.Rows[1].Cells[0].Value = "5";
			Grid.Rows[2].Cells[0].Value = "6";
			// A press on a cell of row 1, then on the number of row 2, as Mono hands them to the grid.
			MethodInfo aMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
			Rectangle aCell = Grid.GetCellDisplayRectangle(1, 0, false);
			aMouseDown.Invoke(Grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, aCell.X + 5, aCell.Y + 5, 0) });
			// x 5 falls on the row number column, one cell height below the first press, which
			// selects row index 1.
			aMouseDown.Invoke(Grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, aCell.Y + aCell.Height + 5, 0) });

			Assert.True(Field<MenuItem>(sForm, "editMenuInsertRow").Enabled);
			Assert.True(Field<MenuItem>(sForm, "editMenuDeleteRow").Enabled);
			// Deleting the selected row removes "5", so "6" moves up to row 1.
			Call("ProcessCommand", "Edit.Delete.Row");
			Assert.Equal("6", Cell(1, 0));
		}

		[Fact]
		public void CutThenPasteMovesABlockOfCellsThroughTheClipboard()
		{
			NewTable();
			Grid.Rows[0].Cells[0].Value = "1";
			Grid.Rows[0].Cells[1].Value = "2";
			Grid.Rows[1].Cells[0].Value = "3";
			Grid.Rows[1].Cells[1].Value = "4";
			Select(0, 0);
			Grid.Rows[0].Cells[1].Selected = true;
			Grid.Rows[1].Cells[0].Selected = true;
			Grid.Rows[1].Cells[1].Selected = true;
			Call("ProcessCommand", "Edit.Cut");
			Assert.Equal("", Cell(0, 0) + Cell(0, 1) + Cell(1, 0) + Cell(1, 1));

			Select(5, 2);
			// The 2 by 2 block is pasted with its top-left cell at row 5, column 2, and keeps its
			// shape.
			Call("ProcessCommand", "Edit.Paste");
			Assert.Equal("1", Cell(5, 2));
			Assert.Equal("2", Cell(5, 3));
			Assert.Equal("3", Cell(6, 2));
			Assert.Equal("4", Cell(6, 3));
		}

		[Fact]
		public void GraphGetsOneSeriesForEachLabelEvenForACutColumn()
		{
			NewTable();
			Grid.Rows[0].Cells[0].Value = "1";
			Grid.Rows[1].Cells[0].Value = "2";
			Grid.Rows[0].Cells[2].Value = "5";
			Select(0, 2);
			Call("ProcessCommand", "Edit.Cut");
			Grid.Rows[0].Cells[3].Value = "7";

			ArrayList aLabels = new ArrayList(), aUnits = new ArrayList(), aData = new ArrayList();
			// B holds no value and gets no series, C keeps an empty series after its cut, and D
			// gets "7".
			sForm.GetGraphSetting(ref aLabels, ref aUnits);
			sForm.GetGraphData(ref aData);
			Assert.Equal(new ArrayList { "A", "C", "D" }, aLabels);
			Assert.Equal(3, aData.Count);
			Assert.Equal(new ArrayList { "1", "2" }, (ArrayList)aData[0]);
			Assert.Empty((ArrayList)aData[1]);
			Assert.Equal(new ArrayList { "7" }, (ArrayList)aData[2]);
		}
	}
}
