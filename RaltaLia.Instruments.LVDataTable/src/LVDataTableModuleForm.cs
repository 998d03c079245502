/*
 * Hosts an instrument data table: a spreadsheet-like grid that receives readings, can be edited,
 * saved, loaded, exported and printed, and owns a repeating timer for timed recording. Menu,
 * context menu and toolbar commands all reach ProcessCommand as string ids such as "Edit.Paste". A
 * reading starts as a boolean in the requests list, queued by AddAcquisitionRequest or by the
 * timer. The ManageRequests thread serves one request at a time: it may stamp the elapsed time,
 * then asks for data through setting 0 and ModifyData, after which AddTableData fills the current
 * row and DataAdded moves down and releases the next request. columnsInfo holds one LVColumnInfo
 * per grid column, and MakeFile copies both into the current file of fileMgr after changes.
 * timeColumn holds the time column's index or -1, and the Insert and Delete Column commands shift
 * it when columns move before it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using RaltaLia.Drawing;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;

using Strings = RaltaLia.Instruments.LVDataTable.Resources.Translation.Strings;

namespace RaltaLia.Instruments.LVDataTable
{
    public class LVDataTableModuleForm : LVFileModuleForm, ITranslatableContainer
    {
        #region Controls
        private LVModuleMenu mainMenu;
        private LVLanguagePropertyProvider languageProvider;
        private IContainer components;
        protected LVIdPropertyProvider idProvider;
        private MenuItem fileMenu;
        private MenuItem fileMenuNew;
        private MenuItem fileMenuOpen;
        private MenuItem fileMenuSave;
        private MenuItem fileMenuSaveAs;
        private MenuItem menuItem10;
        private MenuItem fileMenuPrint;
        private MenuItem fileMenuPrintPreview;
        private MenuItem fileMenuPrintSetup;
        private MenuItem menuItem11;
        private MenuItem fileMenuClose;
        private MenuItem editMenu;
        private MenuItem editMenuCut;
        private MenuItem editMenuCopy;
        private MenuItem editMenuPaste;
        private MenuItem menuItem16;
        private MenuItem editMenuInsert;
        private MenuItem editMenuInsertCol;
        private MenuItem editMenuInsertRow;
        private MenuItem editMenuDelete;
        private MenuItem editMenuDeleteCol;
        private MenuItem editMenuDeleteRow;
        private MenuItem menuItem23;
        private MenuItem editMenuHideCol;
        private MenuItem editMenuUnhideCol;
        private MenuItem editMenuSetColWidth;
        private MenuItem menuItem30;
        private MenuItem editMenuClearTable;
        private MenuItem menuItem28;
        private MenuItem editMenuProperties;
        private MenuItem viewMenu;
        private MenuItem viewMenuToolbar;
        private MenuItem viewMenuStatusBar;
        private MenuItem viewMenuGraph;
        private MenuItem optionsMenu;
        private MenuItem optionsMenuRecord;
        private MenuItem optionsMenuTimerSettings;
        private MenuItem optionsMenuTimerStart;
        private MenuItem optionsMenuTimerStop;
        private MenuItem helpMenu;
        private MenuItem helpMenucontentandIndex;
        private MenuItem mLogoZalleviaMenuItem;
        private ImageList tbBtnImageList;
        protected LVTimerForm timerSetting;
        protected LVDataTableRecordForm dataTableRecordForm;
        protected LVDataTableSettingsPanel settingsPanel;
        private DockPanel dockPanel;
        private LVDataGridViewPrint dataGridViewPrint;
        protected LVAboutForm aboutForm;
        private MenuItem editMenuRecordData;
        private MenuItem menuItem2;
        protected LVDataTableRecordForm recordSettingsForm;
        protected LVPropertiesForm propertiesForm;
        protected LVColumnWidthForm columnWidthForm;
        private LVStatusBar statusBar;
        private StatusBarPanel statusBarPanelIndex;
        private StatusBarPanel statusBarPanelSetting;
        private StatusBarPanel statusBarPanelUnit;
        private StatusBarPanel statusBarPanelDescription;
        private MenuItem menuItem1;
        private MenuItem fileMenuRecentFiles;
        /// <summary>
        /// One entry per grid column with its instrument, item, mode, input, label, unit,
        /// description and width. Every path here that inserts or removes a grid column inserts or
        /// removes the entry at the same index, and InitGrid rebuilds both together.
        /// </summary>
        private ArrayList columnsInfo;
        /// <summary>
        /// A fresh grid has 25 columns. AskSettingsToRecord and Record Settings widen it only when
        /// more settings are enabled, so 40 enabled settings give 40 columns and 12 give 25; a
        /// loaded file uses its own NbrCol.
        /// </summary>
        private const int DEFAULT_NBR_COL = 25;
        /// <summary>
        /// A fresh or cleared grid has 100 rows plus the placeholder. AddTableData adds one row
        /// when a reading lands on row 100 or later, and Paste adds rows as needed; Insert Row and
        /// Delete Row keep the count unchanged.
        /// </summary>
        private const int DEFAULT_NBR_ROW = 100;
        private MenuItem menuItem3;
        private LVContextMenu contextMenu;
        private MenuItem menuContextCut;
        private MenuItem menuContextCopy;
        private MenuItem menuContextPaste;
        private MenuItem menuContextInsert;
        private MenuItem menuContextInsCol;
        private MenuItem menuContextInsRow;
        private MenuItem menuContextDelete;
        private MenuItem menuContextDelCol;
        private MenuItem menuContextDelRow;
        private MenuItem menuContextInsertColumn;
        private MenuItem menuContextDeleteColumn;
        private MenuItem menuContextHideColumn;
        private MenuItem menuContextUnhideColumn;
        private MenuItem menuContextColumnWidth;
        private MenuItem menuContextProperties;
        private MenuItem menuContextInsertRow;
        private MenuItem menuContextDeleteRow;
        private LVFileManager fileMgr;
        private PrintDocument printDocument;
        private PrintInvoker printMethods;
        private MenuItem fileMenuExport;
        private MenuItem editMenuDeleteCell;
        #endregion Controls
        #region NewControls
        private LVToolStrip lvToolStrip;
        private ToolStripButton tsBtnNew;
        private ToolStripButton tsBtnOpen;
        private ToolStripButton tsBtnSave;
        private ToolStripButton tsBtnPrint;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsBtnRecordData;
        private ToolStripButton tsBtnInsertRow;
        private ToolStripButton tsBtnDeleteRow;
        private ToolStripButton tsBtnClearTable;
        private ToolStripButton tsBtnTimerSettings;
        private ToolStripButton tsBtnTimerStart;
        private ToolStripButton tsBtnTimerStop;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsBtnGraph;
        private LVDataGridViewClickable dataGridView;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        #endregion NewControls
        /// <summary>
        /// Filled by MakeExportFile right before each Export, so it holds the grid as it was at the
        /// last export command.
        /// </summary>
        private readonly LVDataTableExportFile exportFile = new LVDataTableExportFile();
        /// <summary>
        /// True from InitGrid until record settings are applied in ChangeRecordSettings or a file
        /// is loaded. While true, Record Data and Start Timer show the record settings dialog
        /// first, and Record Settings skips its confirmation.
        /// </summary>
        private bool newTable = true;
        /// <summary>
        /// Tick count (DateTime.Ticks) of the first stamped reading. Zero means the clock has not
        /// started; New, Open, Clear, Record Settings and a confirmed timer-settings change put it
        /// back to zero, so the next stamp reads 0.
        /// </summary>
        private long initialTime;
        /// <summary>
        /// Elapsed total, in time units, saved at the last Stop when StopTime is on;
        /// GetTotalTimeSinceFirstRecording adds it to the time since the last Start.
        /// </summary>
        private long lastStopDelay;
        /// <summary>
        /// Tick count of the last Start when StopTime is on, or of the first reading; the StopTime
        /// branch of GetTotalTimeSinceFirstRecording measures from here.
        /// </summary>
        private long lastStartTime;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, so
        /// AddTimedRecord touches only the locked queue and an interlocked counter and posts the
        /// stop with BeginInvoke.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// Readings left before the timer stops itself, parsed from the timer dialog's Number text.
        /// Each tick decrements it, and Stop reloads it from the dialog.
        /// </summary>
        private int recordNumber;
        /// <summary>
        /// Grid index of the time column, or -1 when there is none. A value other than -1 lets
        /// requests stamp time, and it must keep pointing at the same column across inserts and
        /// deletes.
        /// </summary>
        private int timeColumn;
        /// <summary>
        /// Units captured when the time column was created or reset.
        /// GetTotalTimeSinceFirstRecording divides ticks by the matching factor, so this can differ
        /// from the timer dialog's current choice.
        /// </summary>
        private LVTimerForm.TimeUnitsEnum currentTimeUnits;
        /// <summary>
        /// True when the current record settings include time. A confirmed timer-settings change
        /// then clears the table instead of only updating the count and interval.
        /// </summary>
        private bool existingTimeData;
        /// <summary>
        /// True while the record settings dialog lists at least one instrument. Record Data, Record
        /// Settings and Start Timer show a warning instead of running while it is false.
        /// </summary>
        private bool isInstrumentsOpened;
        /// <summary>
        /// Set by LoadFile while it fills the grid. MakeFile does nothing while it is true, so each
        /// cell set during loading does not rewrite the file object.
        /// </summary>
        private bool fileOpening;
        /// <summary>
        /// First-in first-out list of pending reading requests, shared by the UI thread, the timer
        /// thread and ManageRequests; every access here is inside lock (requests). An entry of true
        /// asks for a time stamp, false for readings only.
        /// </summary>
        private ArrayList requests = new ArrayList();
        /// <summary>
        /// Auto-reset signal telling ManageRequests that requests has at least one entry.
        /// </summary>
        private AutoResetEvent waitRequests = new AutoResetEvent(false);
        /// <summary>
        /// Starts signalled so the first request runs at once; DataAdded sets it after each
        /// completed row, so only one request is served at a time.
        /// </summary>
        private AutoResetEvent waitDataAdded = new AutoResetEvent(true);
        /// <summary>
        /// True while PrintTable edits the grid, so OnCellValueChanged does not report those
        /// changes with ModifyData.
        /// </summary>
        private bool silent = false;
        /// <summary>
        /// Set by OnCellValidating when a value is typed into an empty column, and consumed by
        /// OnCellValidated.
        /// </summary>
        private bool insertColumnInGraph = false;
        /// <summary>
        /// Set to false after a validated edit in a column that already had data; OnCellValidated
        /// sets it back to true once that column is empty.
        /// </summary>
        private bool columnEmpty = true;
        private delegate void UpdatestatusBarDelegate(int rowIndex, int colIndex);
        private delegate void PrintInvoker(PrintPageEventArgs e);
        private ToolStripButton tsBtnRecordSettings;
        private delegate void RemoveTableSettingsDelegate(string instrument);
        /// <summary>
        /// Worker thread running ManageRequests, started at the end of Initialize and aborted in
        /// OnClosing.
        /// </summary>
        private Thread requestManager;

        /// <summary>
        /// Makes the window owned by the host window passed in hParent. The print document has zero
        /// margins; PrintTable positions the drawing itself.
        /// </summary>
        public LVDataTableModuleForm(IntPtr hParent)
        {
            // InitializeComponent must run first: the Mono hook, the language provider
            // registration and the print helper below all use controls it creates.
            InitializeComponent();
            // Mono raises no CellClick or CellMouseClick on the header cells, and no RowHeaderMouseClick:
            // the grid's MouseDown, raised before Mono selects, finds the header clicked.
            if (Type.GetType("Mono.Runtime") != null)
            {
                dataGridView.MouseDown += new MouseEventHandler(OnHeaderMouseDown);
            }

            LogoVisible = false;

            // The form's language provider is stored in LVLanguage's shared table with this form
            // as the key.
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
            mainMenu.EnableItemEvents();
            // Only the base class's Initialize runs here; this class's override, which builds the
            // grid and starts the request thread, runs later from OnLoad.
            base.Initialize();
            MRUMenuItem = fileMenuRecentFiles;
            Win32.SetWindowLong(Handle, Win32.GWW_HWNDPARENT, hParent);
            aboutForm = new LVAboutForm();

            // The print document is built here rather than in InitializeComponent. File.Print,
            // Print Preview and Print Setup all share this one document, so page settings chosen
            // in Setup apply to later jobs.
            printDocument = new PrintDocument();
            printDocument.DefaultPageSettings = new PageSettings();
            printDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            printDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);
            printDocument.BeginPrint += new PrintEventHandler(OnBeginPrint);
            // dataGridViewPrint keeps its own page counter. The Print and Preview commands reset
            // PageNumber to 0 before each job, and PrintTable calls its DrawDataGridView once per
            // page.
            dataGridViewPrint = new LVDataGridViewPrint(dataGridView, printDocument, true, false, "", new Font("Tahoma", 18, FontStyle.Bold), Color.Black, false);

            // The language is chosen by the current UI culture's name, for example "fr-FR", when
            // the form is created.
            SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
        }

        public void Translate(String language)
        {
            LVLanguage.SetLanguage(language);
        }

        public override void OnTranslate(Object sender, EventArgs e)
        {
            // Runs after the base handler; the About dialog and the title are refreshed first,
            // then each toolbar tooltip is read again from Strings in the new language.
            base.OnTranslate(sender, e);
            TranslateAboutDialog();
            UpdateTitleText();

            tsBtnNew.ToolTipText = Strings.LKEY_46;
            tsBtnOpen.ToolTipText = Strings.LKEY_47;
            tsBtnSave.ToolTipText = Strings.LKEY_48;
            tsBtnPrint.ToolTipText = Strings.LKEY_49;
            tsBtnRecordData.ToolTipText = Strings.LKEY_50;
            // The record-settings and timer-settings tooltips are set here but not in Initialize.
            tsBtnRecordSettings.ToolTipText = Strings.LKEY_66;
            tsBtnInsertRow.ToolTipText = Strings.LKEY_51;
            tsBtnDeleteRow.ToolTipText = Strings.LKEY_52;
            tsBtnClearTable.ToolTipText = Strings.LKEY_53;
            tsBtnGraph.ToolTipText = Strings.LKEY_54;
            tsBtnTimerSettings.ToolTipText = Strings.LKEY_79;
            tsBtnTimerStart.ToolTipText = Strings.LKEY_72;
            tsBtnTimerStop.ToolTipText = Strings.LKEY_75;
        }

        public System.Resources.ResourceManager GetRessMgr()
        {
            // Returns the translation resource manager for the assembly that holds this form.
            return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
        }


        public LVDataTableSettingsPanel DataTableSettingsPanel
        {
            get { return settingsPanel; }
        }

        public LVDataTableRecordForm RecordForm
        {
            // Null until Initialize has run from OnLoad, since the dialog is created there.
            get { return recordSettingsForm; }
        }

        /// <summary>
        /// Clears the owner window set in the constructor.
        /// </summary>
        public void releaseParent()
        {
            Win32.SetWindowLong(Handle, Win32.GWW_HWNDPARENT, (IntPtr)0);
        }

        public void InitEventPropertyGrid()
        {
            // Subscribes to setting 0 only. Initialize calls this once; each further call would
            // attach the handler again.
            LVDataTable.GetApp().Module.Settings[0].SettingChanged += new EventHandler(OnSettingsChanged);
        }

        public void ClearDataTable()
        {
        }

        public void ResetSettings()
        {
        }

        public void AddTableSetting(string instrument, string instrumentName, ArrayList setting)
        {
            while (recordSettingsForm == null);

            // The dialog owns the instrument list; isInstrumentsOpened mirrors whether it now has
            // any, and it gates Record Data, Record Settings and Start Timer.
            recordSettingsForm.AddInstrument(instrument, instrumentName, setting);
            isInstrumentsOpened = (recordSettingsForm.GetInstrumentCount() > 0);
        }

        public void EndOpening()
        {
            recordSettingsForm.EndOpening();
        }

        private delegate void MethodInvoker_AddTableData(ArrayList data);
        /// <summary>
        /// Writes one acquisition into the current row. Each reading goes to every column whose
        /// instrument and item match it. Cross-thread calls are marshalled to the UI thread with a
        /// blocking Invoke.
        /// </summary>
        public void AddTableData(ArrayList data)
        {
            // Make sure we are on this threads mesage loop
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker_AddTableData(AddTableData), new object[] { data });
                return;
            }

            // At most one row is added per call, even when several readings match columns past the
            // default row count.
            bool newRow = false;
            // Each reading is compared with every column: a reading that matches several columns
            // fills all of them, and one that matches no column is dropped.
            for (int i = 0; i < data.Count; i++)
            {
                for (int j = 0; j < dataGridView.ColumnCount; j++)
                {
                    if (((LVColumnInfo)columnsInfo[j]).Instrument == ((LVRecordData)data[i]).Instrument
                        && ((LVColumnInfo)columnsInfo[j]).Item == ((LVRecordData)data[i]).Item)
                    {
                        // On ajoute une nouvelle ligne si je dépasse le 100e
                        if ((dataGridView.CurrentRow.Index + 1) >= DEFAULT_NBR_ROW && !newRow)
                        {
                            // With the cursor at index 99, which is row 100, 99 + 1 >= 100, so one
                            // row is appended to keep room for DataAdded to move down.
                            dataGridView.Rows.Add(1);
                            // If the cursor ended up on the new last row, it is moved back two
                            // rows so that CurrentRow.Index + 1 in the next line still names an
                            // existing row.
                            if (dataGridView.CurrentRow.Index == dataGridView.Rows.Count - 1)
                            {
                                dataGridView.CurrentCell = dataGridView.Rows[dataGridView.CurrentRow.Index - 2].Cells[0];
                            }
                            // The new row is numbered by hand because NumberRows is not called
                            // here; with the cursor at index 99, the next row, index 100, is
                            // labelled "101".
                            dataGridView.Rows[dataGridView.CurrentRow.Index + 1].HeaderCell.Value = (dataGridView.CurrentRow.Index + 2).ToString();
                            newRow = true;
                        }
                        // The value goes into the cursor's row, so all readings of one request
                        // share a row until DataAdded moves on.
                        dataGridView.Rows[dataGridView.CurrentRow.Index].Cells[j].Value = ((LVRecordData)data[i]).Data;
                    }
                }
            }
        }

        private delegate void DataAddedDelegate();
        /// <summary>
        /// Called after all data for a row has arrived. It moves the cursor to the next row, saves
        /// the grid into the file object, and releases ManageRequests to take the next request. The
        /// cursor must be moved before waitDataAdded is set, or the next request would write into
        /// the row just filled.
        /// </summary>
        public void DataAdded()
        {
            if (dataGridView.InvokeRequired)
            {
                // Invoke waits here too, so the cursor has moved before the caller returns.
                dataGridView.Invoke(new DataAddedDelegate(DataAdded));
                return;
            }

            // Index + 1 must exist; past the default rows it is the row that AddTableData has just
            // appended.
            dataGridView.CurrentCell = dataGridView.Rows[dataGridView.CurrentRow.Index + 1].Cells[0];
            UpdateStatusBar(dataGridView.CurrentCell.RowIndex, dataGridView.CurrentCell.ColumnIndex);
            // The whole grid is copied into the file object after every completed row, so the file
            // object matches what was recorded.
            MakeFile();
            waitDataAdded.Set();
        }

        /// <summary>
        /// Runs on the UI thread. When the last instrument is gone, the timer is stopped so it does
        /// not keep requesting readings.
        /// </summary>
        public void RemoveTableSettings(string instrument)
        {
            if (lvToolStrip.InvokeRequired)
            {
                // BeginInvoke does not wait, unlike the Invoke in AddTableData, so the caller
                // returns before the instrument is removed.
                lvToolStrip.BeginInvoke(new RemoveTableSettingsDelegate(RemoveTableSettings), new object[] { instrument });
                return;
            }

            recordSettingsForm.RemoveInstrument(instrument);
            isInstrumentsOpened = (recordSettingsForm.GetInstrumentCount() > 0);

            if (recordSettingsForm.GetInstrumentCount() == 0)
                ProcessCommand("Options.TimerStop");
        }

        /// <summary>
        /// Lists a label and unit for each column that holds data. A blank label becomes "Col n",
        /// numbered from 1. Empty columns are listed only when they are tied to an instrument or
        /// have a unit.
        /// </summary>
        public void GetGraphSetting(ref ArrayList setting, ref ArrayList units)
        {
            // Both lists are emptied and refilled in column order, and they stay index-aligned
            // with each other.
            setting.Clear();
            units.Clear();

            bool hasData;
            for (int i = 0, n = columnsInfo.Count; i < n; i++)
            {
                hasData = false;
                for (int j = 0; j < dataGridView.RowCount; j++)
                {
                    // A cell cut to "" is not null and so counts as data here; the first such cell
                    // ends the scan for this column.
                    if (dataGridView.Rows[j].Cells[i].Value != null)
                    {
                        if (((LVColumnInfo)columnsInfo[i]).Label == "")
                        {
                            // A blank label is replaced; for example, column index 4 is listed as
                            // "Col 5".
                            setting.Add("Col " + (i + 1).ToString());
                        }
                        else
                        {
                            setting.Add(((LVColumnInfo)columnsInfo[i]).Label);
                        }
                        units.Add(((LVColumnInfo)columnsInfo[i]).Unit);
                        hasData = true;
                        break;
                    }
                }

                if (!hasData)
                {
                    // Here the label is listed as it is, even when blank.
                    if (((LVColumnInfo)columnsInfo[i]).Instrument != "" || ((LVColumnInfo)columnsInfo[i]).Unit != "")
                    {
                        setting.Add(((LVColumnInfo)columnsInfo[i]).Label);
                        units.Add(((LVColumnInfo)columnsInfo[i]).Unit);
                    }
                }
            }
        }

        /// <summary>
        /// Returns one list per column that has data, up to its last non-empty cell. Gaps before
        /// that cell are filled with 0, so every list lines up with the row index.
        /// </summary>
        public void GetGraphData(ref ArrayList data)
        {
            // The caller's list is emptied and refilled with one ArrayList per listed column.
            data.Clear();

            for (int i = 0, n = dataGridView.ColumnCount; i < n; i++)
            {
                int lastRow = -1;

                // The scan runs bottom up, so lastRow is the last cell holding text other than "";
                // the placeholder row is included and is empty.
                for (int j = dataGridView.Rows.Count - 1; j >= 0; j--)
                {
                    if (dataGridView.Rows[j].Cells[i].Value != null && dataGridView.Rows[j].Cells[i].Value.ToString() != "")
                    {
                        lastRow = j;
                        break;
                    }
                }

                if (lastRow != -1)
                {
                    ArrayList aux = new ArrayList();
                    for (int j = 0; j <= lastRow; j++)
                    {
                        // Only null becomes 0; a "" cell before lastRow is passed through as "".
                        // For example, values at rows 0 and 3 only give [v0, 0, 0, v3].
                        if (dataGridView.Rows[j].Cells[i].Value != null)
                        {
                            aux.Add(dataGridView.Rows[j].Cells[i].Value);
                        }
                        else
                        {
                            aux.Add(0);
                        }
                    }

                    data.Add(aux);
                }
                else
                {
                    // GetGraphSetting lists the column (a cell emptied by Cut, an instrument or a
                    // unit): an empty series keeps the labels in line with the series.
                    bool listed = ((LVColumnInfo)columnsInfo[i]).Instrument != "" || ((LVColumnInfo)columnsInfo[i]).Unit != "";
                    for (int j = 0; j < dataGridView.RowCount && !listed; j++)
                    {
                        listed = dataGridView.Rows[j].Cells[i].Value != null;
                    }
                    if (listed)
                    {
                        data.Add(new ArrayList());
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the next acquisition should also stamp time. Timer running with a time
        /// column: stamp. Single reading with time selected: stamp only if the time column exists,
        /// otherwise nothing is queued. Single reading without time: queue without a stamp.
        /// </summary>
        public void AddAcquisitionRequest()
        {
            // The timer counts as running while the Stop button is enabled. If it runs but there
            // is no time column, the first test fails and the later branches decide: with time
            // selected nothing is queued, otherwise false is queued.
            if (tsBtnTimerStop.Enabled && timeColumn != -1)   // Timer démarré et temps dans le tableau
            {
                lock (requests)
                {
                    // The entry is added before the signal, both under the lock that
                    // ManageRequests also takes, so the entry is there when the thread wakes.
                    requests.Add(true);
                    waitRequests.Set();
                }
            }
            else if (recordSettingsForm.IsTimeDataSelected())  // Requete d'acquisition unique et temps dans le tableau
            {
                if (timeColumn != -1)
                {
                    lock (requests)
                    {
                        requests.Add(true);
                        waitRequests.Set();
                    }
                }
            }
            else                                               // Requete d'acquisition unique et temps pas dans le tableau
            {
                lock (requests)
                {
                    requests.Add(false);
                    waitRequests.Set();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // aboutForm and dockPanel are disposed whether disposing is true or false; components
            // only when it is true.
            if (aboutForm != null)
            {
                aboutForm.Dispose();
            }

            if (dockPanel != null)
            {
                dockPanel.Dispose();
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        protected void Graph()
        {
        }

        protected void InsertRow()
        {
        }

        protected override void OnMenuItemClick(object sender, EventArgs e)
        {
            // The event args carry the id that InitializeComponent gave the item with
            // idProvider.SetId.
            string id = (e as LVModuleMenuEventArgs).Id;
            ProcessCommand(id);
        }

        protected override void OnMenuPopUp(object sender, EventArgs e)
        {
            bool itemIsView = ((e as LVModuleMenuEventArgs).Id == "View");
        }

        /// <summary>
        /// Setting 0 set to 1 asks the instruments for data.
        /// </summary>
        protected void OnSettingsChanged(object sender, EventArgs args)
        {
            LVDataTable app = LVDataTable.GetApp();
            LVSetting setting = (LVSetting)sender;
            // ManageRequests writes RecordMode.AskData into this same setting 0 before each
            // ModifyData; Value is unboxed as int here.
            if (setting.Id == 0 && (int)setting.Value == 1)
            {
                app.AskData();
            }
        }

        protected void Record()
        {
        }

        /// <summary>
        /// Runs from OnLoad. The forms must be created before InitGrid, because InitGrid uses
        /// recordSettingsForm. A fresh unmodified file is registered, and the request thread starts
        /// last, once the grid exists.
        /// </summary>
        protected override void Initialize()
        {
            ArrayList list = new ArrayList();
            LVRecordSetting setting = new LVRecordSetting();

            // The timer dialog is created first because its Number, Interval and units feed
            // recordNumber and SetTimerInterval just below.
            timerSetting = new LVTimerForm();
            recordNumber = Convert.ToInt32(timerSetting.Number);
            // No time column exists until AddTimeColumn runs, and -1 keeps requests from stamping
            // time.
            timeColumn = -1;
            initialTime = 0;
            lastStartTime = 0;
            lastStopDelay = 0;

            // The timer interval is taken from the dialog's Interval and units before any Start.
            SetTimerInterval();

            // Form for record settings
            recordSettingsForm = new LVDataTableRecordForm();

            // Form for edit row/column properties
            propertiesForm = new LVPropertiesForm();

            // Form for column width
            columnWidthForm = new LVColumnWidthForm();

            LVModule module = LVDataTable.GetApp().Module;
            // Builds the default grid of 25 columns and 100 rows plus the placeholder.
            InitGrid(DEFAULT_NBR_ROW, DEFAULT_NBR_COL);

            // Files created through the base class are LVDataTableFile, the type that every cast
            // of the current file in this class expects.
            defaultFileType = typeof(LVDataTableFile);
            fileMgr = LVDataTable.GetApp().Module.FileManager;
            BrowserFilter = "Data Table Files(*.tbl)|*.tbl|All Files(*.*)|*.*";
            BrowserDefaultExt = "tbl";
            fileMgr.NewFileDefaultExt = "tbl";
            // Any files left in the shared file manager are closed, then one blank file is
            // registered as current.
            fileMgr.CloseAll();

            // The blank file starts with the grid's column count and Modified false, so closing an
            // untouched table does not ask to save.
            int id = NewFile(fileMgr, new LVDataTableFile());
            ((LVDataTableFile)fileMgr[id]).Extension = fileMgr.NewFileDefaultExt;
            ((LVDataTableFile)fileMgr[id]).NbrCol = columnsInfo.Count;
            ((LVDataTableFile)fileMgr[id]).Modified = false;

            tsBtnNew.ToolTipText = Strings.LKEY_46;
            tsBtnOpen.ToolTipText = Strings.LKEY_47;
            tsBtnSave.ToolTipText = Strings.LKEY_48;
            tsBtnPrint.ToolTipText = Strings.LKEY_49;
            tsBtnRecordData.ToolTipText = Strings.LKEY_50;
            tsBtnInsertRow.ToolTipText = Strings.LKEY_51;
            tsBtnDeleteRow.ToolTipText = Strings.LKEY_52;
            tsBtnClearTable.ToolTipText = Strings.LKEY_53;
            tsBtnGraph.ToolTipText = Strings.LKEY_54;
            tsBtnTimerStart.ToolTipText = Strings.LKEY_72;
            tsBtnTimerStop.ToolTipText = Strings.LKEY_75;

            // Only the top-level context items are wired here; each click is resolved back to its
            // id through idProvider.
            for (int i = 0; i < contextMenu.MenuItems.Count; i++)
            {
                contextMenu.MenuItems[i].Click += new EventHandler(OnContextMenuItemClick);
            }

            InitEventPropertyGrid();

            // Numbers show at least one decimal and at most four, for example 2 becomes 2.0 and
            // 3.14159 becomes 3.1416.
            dataGridView.DefaultCellStyle.Format = "0.0###";

            // The View menu check marks start in line with the real visibility; View.Toolbar and
            // View.StatusBar keep them in line afterwards.
            viewMenuToolbar.Checked = lvToolStrip.Visible;
            viewMenuStatusBar.Checked = statusBar.Visible;

            // The thread starts last, once the grid, columnsInfo and the blank file exist, since
            // serving a request writes into them.
            requestManager = new Thread(new ThreadStart(ManageRequests));
            requestManager.Start();

            // Fires when the user starts typing in the placeholder row, which turns it into a real
            // row.
            dataGridView.UserAddedRow += new DataGridViewRowEventHandler(OnUserAddedRow);
        }


        /// <summary>
        /// A row typed into the placeholder becomes a real row. The row before the new placeholder
        /// gets its number, which equals the placeholder index because numbering starts at 1.
        /// </summary>
        private void OnUserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            // For example, typing into row index 100 creates a new placeholder at 101, so row 100
            // is labelled "101".
            int index = e.Row.Index;
            dataGridView.Rows[index - 1].HeaderCell.Value = index.ToString();
        }

        protected override int OpenRecentFile(LVFileManager aFileMgr, string aRecentFileName)
        {
            // A negative index from the base class means nothing was opened.
            int ind = base.OpenRecentFile(aFileMgr, aRecentFileName);
            if (ind >= 0)
            {
                LoadFile();
            }
            UpdateTitleText();
            // The file is loaded into the grid only when opening succeeded; the title is updated
            // in either case.
            return ind;
        }

        protected void TranslateAboutDialog()
        {
            // The About form or the app may not exist yet when a translation arrives, so the
            // method returns until both do.
            if ((aboutForm == null) || (LVDataTable.GetApp() == null))
                return;

            aboutForm.Title = Strings.LKEY_55;
            aboutForm.SoftName = Strings.LKEY_56;

            LVDataTableAppSettings settings = (LVDataTableAppSettings)LVDataTable.GetApp().Settings;
            // Version and years come from the app settings and are cast to string and int.
            aboutForm.Version = (string)settings[LVDataTableAppSettings.Setting.Version].Value;

            int fromYear = (int)settings[LVDataTableAppSettings.Setting.FromYear].Value;
            int toYear = (int)settings[LVDataTableAppSettings.Setting.ToYear].Value;

            // A negative start year shows only the end year, otherwise "from, to".
            if (fromYear < 0)
                aboutForm.Year = toYear.ToString();
            else
                aboutForm.Year = fromYear.ToString() + ", " + toYear.ToString();
        }

        /// <summary>
        /// Every menu item and toolbar button gets a string id, through idProvider.SetId or the
        /// button's Tag, and the context menu reuses the main menu's ids, so all three sources run
        /// the same ProcessCommand case. Each item's translation id ties it to a resource key. The
        /// three designer columns are discarded when Initialize calls InitGrid, which clears all
        /// columns. The grid, Load and Closing handlers are attached here, and the Edit.Delete.Cell
        /// item is hidden but still carries the Del shortcut.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LVDataTableModuleForm));

            DockPanelSkin dockPanelSkin1 = new DockPanelSkin();
            AutoHideStripSkin autoHideStripSkin1 = new AutoHideStripSkin();
            DockPanelGradient dockPanelGradient1 = new DockPanelGradient();
            TabGradient tabGradient1 = new TabGradient();
            DockPaneStripSkin dockPaneStripSkin1 = new DockPaneStripSkin();
            DockPaneStripGradient dockPaneStripGradient1 = new DockPaneStripGradient();
            TabGradient tabGradient2 = new TabGradient();
            DockPanelGradient dockPanelGradient2 = new DockPanelGradient();
            TabGradient tabGradient3 = new TabGradient();
            DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new DockPaneStripToolWindowGradient();
            TabGradient tabGradient4 = new TabGradient();
            TabGradient tabGradient5 = new TabGradient();
            DockPanelGradient dockPanelGradient3 = new DockPanelGradient();
            TabGradient tabGradient6 = new TabGradient();
            TabGradient tabGradient7 = new TabGradient();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            mainMenu = new LVModuleMenu();
            idProvider = new LVIdPropertyProvider(components);
            fileMenu = new MenuItem();
            fileMenuNew = new MenuItem();
            fileMenuOpen = new MenuItem();
            fileMenuSave = new MenuItem();
            fileMenuSaveAs = new MenuItem();
            fileMenuExport = new MenuItem();
            menuItem10 = new MenuItem();
            fileMenuPrint = new MenuItem();
            fileMenuPrintPreview = new MenuItem();
            fileMenuPrintSetup = new MenuItem();
            menuItem11 = new MenuItem();
            fileMenuClose = new MenuItem();
            menuItem1 = new MenuItem();
            fileMenuRecentFiles = new MenuItem();
            editMenu = new MenuItem();
            editMenuRecordData = new MenuItem();
            menuItem2 = new MenuItem();
            editMenuCut = new MenuItem();
            editMenuCopy = new MenuItem();
            editMenuPaste = new MenuItem();
            menuItem16 = new MenuItem();
            editMenuInsert = new MenuItem();
            editMenuInsertCol = new MenuItem();
            editMenuInsertRow = new MenuItem();
            editMenuDelete = new MenuItem();
            editMenuDeleteCol = new MenuItem();
            editMenuDeleteRow = new MenuItem();
            editMenuDeleteCell = new MenuItem();
            menuItem23 = new MenuItem();
            editMenuHideCol = new MenuItem();
            editMenuUnhideCol = new MenuItem();
            editMenuSetColWidth = new MenuItem();
            menuItem30 = new MenuItem();
            editMenuClearTable = new MenuItem();
            menuItem28 = new MenuItem();
            editMenuProperties = new MenuItem();
            viewMenu = new MenuItem();
            viewMenuToolbar = new MenuItem();
            viewMenuStatusBar = new MenuItem();
            menuItem3 = new MenuItem();
            viewMenuGraph = new MenuItem();
            optionsMenu = new MenuItem();
            optionsMenuRecord = new MenuItem();
            optionsMenuTimerSettings = new MenuItem();
            optionsMenuTimerStart = new MenuItem();
            optionsMenuTimerStop = new MenuItem();
            helpMenu = new MenuItem();
            helpMenucontentandIndex = new MenuItem();
            mLogoZalleviaMenuItem = new MenuItem();
            menuContextCut = new MenuItem();
            menuContextCopy = new MenuItem();
            menuContextPaste = new MenuItem();
            menuContextInsCol = new MenuItem();
            menuContextInsRow = new MenuItem();
            menuContextDelCol = new MenuItem();
            menuContextDelRow = new MenuItem();
            menuContextInsertColumn = new MenuItem();
            menuContextDeleteColumn = new MenuItem();
            menuContextHideColumn = new MenuItem();
            menuContextUnhideColumn = new MenuItem();
            menuContextColumnWidth = new MenuItem();
            menuContextProperties = new MenuItem();
            menuContextInsertRow = new MenuItem();
            menuContextDeleteRow = new MenuItem();
            languageProvider = new LVLanguagePropertyProvider(components);
            menuContextInsert = new MenuItem();
            menuContextDelete = new MenuItem();
            tbBtnImageList = new ImageList(components);
            dockPanel = new DockPanel();
            statusBar = new LVStatusBar();
            statusBarPanelIndex = new StatusBarPanel();
            statusBarPanelSetting = new StatusBarPanel();
            statusBarPanelUnit = new StatusBarPanel();
            statusBarPanelDescription = new StatusBarPanel();
            contextMenu = new LVContextMenu();
            lvToolStrip = new LVToolStrip();
            tsBtnNew = new ToolStripButton();
            tsBtnOpen = new ToolStripButton();
            tsBtnSave = new ToolStripButton();
            tsBtnPrint = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            tsBtnRecordData = new ToolStripButton();
            tsBtnRecordSettings = new ToolStripButton();
            tsBtnInsertRow = new ToolStripButton();
            tsBtnDeleteRow = new ToolStripButton();
            tsBtnClearTable = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            tsBtnGraph = new ToolStripButton();
            tsBtnTimerSettings = new ToolStripButton();
            tsBtnTimerStart = new ToolStripButton();
            tsBtnTimerStop = new ToolStripButton();
            dataGridView = new LVDataGridViewClickable();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            Column3 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)statusBarPanelIndex).BeginInit();
            ((ISupportInitialize)statusBarPanelSetting).BeginInit();
            ((ISupportInitialize)statusBarPanelUnit).BeginInit();
            ((ISupportInitialize)statusBarPanelDescription).BeginInit();
            lvToolStrip.SuspendLayout();
            ((ISupportInitialize)dataGridView).BeginInit();
            SuspendLayout();

            mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\DataTableNET0.chm";
            mainMenu.IdProvider = idProvider;
            mainMenu.MenuItems.AddRange(new MenuItem[] { fileMenu, editMenu, viewMenu, optionsMenu, helpMenu, mLogoZalleviaMenuItem });
            idProvider.SetId(fileMenu, "File");
            fileMenu.Index = 0;
            fileMenu.MenuItems.AddRange(new MenuItem[] { fileMenuNew, fileMenuOpen, fileMenuSave, fileMenuSaveAs, fileMenuExport, menuItem10, fileMenuPrint, fileMenuPrintPreview, fileMenuPrintSetup, menuItem11, fileMenuClose, menuItem1, fileMenuRecentFiles });
            fileMenu.Text = "File";
            languageProvider.SetTranslationID(fileMenu, "LKEY_1");
            idProvider.SetId(fileMenuNew, "File.New");
            fileMenuNew.Index = 0;
            fileMenuNew.Shortcut = Shortcut.CtrlN;
            fileMenuNew.Text = "New";
            languageProvider.SetTranslationID(fileMenuNew, "LKEY_2");
            idProvider.SetId(fileMenuOpen, "File.Open");
            fileMenuOpen.Index = 1;
            fileMenuOpen.Shortcut = Shortcut.CtrlO;
            fileMenuOpen.Text = "Open";
            languageProvider.SetTranslationID(fileMenuOpen, "LKEY_3");
            idProvider.SetId(fileMenuSave, "File.Save");
            fileMenuSave.Index = 2;
            fileMenuSave.Shortcut = Shortcut.CtrlS;
            fileMenuSave.Text = "Save";
            languageProvider.SetTranslationID(fileMenuSave, "LKEY_4");
            idProvider.SetId(fileMenuSaveAs, "File.SaveAs");
            fileMenuSaveAs.Index = 3;
            fileMenuSaveAs.Text = "Save As";
            languageProvider.SetTranslationID(fileMenuSaveAs, "LKEY_5");
            idProvider.SetId(fileMenuExport, "File.Export");
            fileMenuExport.Index = 4;
            fileMenuExport.Text = "Export";
            languageProvider.SetTranslationID(fileMenuExport, "LKEY_57");
            menuItem10.Index = 5;
            menuItem10.Text = "-";
            idProvider.SetId(fileMenuPrint, "File.Print");
            fileMenuPrint.Index = 6;
            fileMenuPrint.Shortcut = Shortcut.CtrlP;
            fileMenuPrint.Text = "Print";
            languageProvider.SetTranslationID(fileMenuPrint, "LKEY_6");
            idProvider.SetId(fileMenuPrintPreview, "File.PrintPreview");
            fileMenuPrintPreview.Index = 7;
            fileMenuPrintPreview.Text = "Print Preview";
            languageProvider.SetTranslationID(fileMenuPrintPreview, "LKEY_7");
            idProvider.SetId(fileMenuPrintSetup, "File.PrintSetup");
            fileMenuPrintSetup.Index = 8;
            fileMenuPrintSetup.Text = "Print Setup";
            languageProvider.SetTranslationID(fileMenuPrintSetup, "LKEY_8");
            menuItem11.Index = 9;
            menuItem11.Text = "-";
            idProvider.SetId(fileMenuClose, "File.Close");
            fileMenuClose.Index = 10;
            fileMenuClose.Text = "Close";
            languageProvider.SetTranslationID(fileMenuClose, "LKEY_9");
            menuItem1.Index = 11;
            menuItem1.Text = "-";
            idProvider.SetId(fileMenuRecentFiles, "File.RecentFiles");
            fileMenuRecentFiles.Index = 12;
            fileMenuRecentFiles.Text = "Recent Files";
            languageProvider.SetTranslationID(fileMenuRecentFiles, "LKEY_10");
            idProvider.SetId(editMenu, "Edit");
            editMenu.Index = 1;
            editMenu.MenuItems.AddRange(new MenuItem[] { editMenuRecordData, menuItem2, editMenuCut, editMenuCopy, editMenuPaste, menuItem16, editMenuInsert, editMenuDelete, menuItem23, editMenuHideCol, editMenuUnhideCol, editMenuSetColWidth, menuItem30, editMenuClearTable, menuItem28, editMenuProperties });
            editMenu.Text = "Edit";
            languageProvider.SetTranslationID(editMenu, "LKEY_11");
            idProvider.SetId(editMenuRecordData, "Edit.RecordData");
            editMenuRecordData.Index = 0;
            editMenuRecordData.Text = "Record Data";
            languageProvider.SetTranslationID(editMenuRecordData, "LKEY_12");
            menuItem2.Index = 1;
            menuItem2.Text = "-";
            idProvider.SetId(editMenuCut, "Edit.Cut");
            editMenuCut.Index = 2;
            editMenuCut.Shortcut = Shortcut.CtrlX;
            editMenuCut.Text = "Cut";
            languageProvider.SetTranslationID(editMenuCut, "LKEY_13");
            idProvider.SetId(editMenuCopy, "Edit.Copy");
            editMenuCopy.Index = 3;
            editMenuCopy.Shortcut = Shortcut.CtrlC;
            editMenuCopy.Text = "Copy";
            languageProvider.SetTranslationID(editMenuCopy, "LKEY_14");
            idProvider.SetId(editMenuPaste, "Edit.Paste");
            editMenuPaste.Index = 4;
            editMenuPaste.Shortcut = Shortcut.CtrlV;
            editMenuPaste.Text = "Paste";
            languageProvider.SetTranslationID(editMenuPaste, "LKEY_15");
            menuItem16.Index = 5;
            menuItem16.Text = "-";
            idProvider.SetId(editMenuInsert, "Edit.Insert");
            editMenuInsert.Index = 6;
            editMenuInsert.MenuItems.AddRange(new MenuItem[] { editMenuInsertCol, editMenuInsertRow });
            editMenuInsert.Text = "Insert";
            languageProvider.SetTranslationID(editMenuInsert, "LKEY_16");
            idProvider.SetId(editMenuInsertCol, "Edit.Insert.Column");
            editMenuInsertCol.Index = 0;
            editMenuInsertCol.Text = "Column";
            languageProvider.SetTranslationID(editMenuInsertCol, "LKEY_17");
            idProvider.SetId(editMenuInsertRow, "Edit.Insert.Row");
            editMenuInsertRow.Index = 1;
            editMenuInsertRow.Text = "Row";
            languageProvider.SetTranslationID(editMenuInsertRow, "LKEY_18");
            idProvider.SetId(editMenuDelete, "Edit.Delete");
            editMenuDelete.Index = 7;
            editMenuDelete.MenuItems.AddRange(new MenuItem[] { editMenuDeleteCol, editMenuDeleteRow, editMenuDeleteCell });
            editMenuDelete.Text = "Delete";
            languageProvider.SetTranslationID(editMenuDelete, "LKEY_19");
            idProvider.SetId(editMenuDeleteCol, "Edit.Delete.Column");
            editMenuDeleteCol.Index = 0;
            editMenuDeleteCol.Text = "Column";
            languageProvider.SetTranslationID(editMenuDeleteCol, "LKEY_20");
            idProvider.SetId(editMenuDeleteRow, "Edit.Delete.Row");
            editMenuDeleteRow.Index = 1;
            editMenuDeleteRow.Text = "Row";
            languageProvider.SetTranslationID(editMenuDeleteRow, "LKEY_21");
            idProvider.SetId(editMenuDeleteCell, "Edit.Delete.Cell");
            editMenuDeleteCell.Index = 2;
            editMenuDeleteCell.Shortcut = Shortcut.Del;
            editMenuDeleteCell.ShowShortcut = false;
            editMenuDeleteCell.Text = "Cell";
            editMenuDeleteCell.Visible = false;
            menuItem23.Index = 8;
            menuItem23.Text = "-";
            idProvider.SetId(editMenuHideCol, "Edit.HideColumn");
            editMenuHideCol.Index = 9;
            editMenuHideCol.Text = "Hide Column";
            languageProvider.SetTranslationID(editMenuHideCol, "LKEY_22");
            idProvider.SetId(editMenuUnhideCol, "Edit.UnhideColumn");
            editMenuUnhideCol.Index = 10;
            editMenuUnhideCol.Text = "Unhide Column";
            languageProvider.SetTranslationID(editMenuUnhideCol, "LKEY_23");
            idProvider.SetId(editMenuSetColWidth, "Edit.SetColumnWidth");
            editMenuSetColWidth.Index = 11;
            editMenuSetColWidth.Text = "Set Column Width";
            languageProvider.SetTranslationID(editMenuSetColWidth, "LKEY_24");
            menuItem30.Index = 12;
            menuItem30.Text = "-";
            idProvider.SetId(editMenuClearTable, "Edit.ClearDataTable");
            editMenuClearTable.Index = 13;
            editMenuClearTable.Text = "Clear Data Table";
            languageProvider.SetTranslationID(editMenuClearTable, "LKEY_25");
            menuItem28.Index = 14;
            menuItem28.Text = "-";
            idProvider.SetId(editMenuProperties, "Edit.Properties");
            editMenuProperties.Index = 15;
            editMenuProperties.Text = "Properties";
            languageProvider.SetTranslationID(editMenuProperties, "LKEY_26");
            idProvider.SetId(viewMenu, "View");
            viewMenu.Index = 2;
            viewMenu.MenuItems.AddRange(new MenuItem[] { viewMenuToolbar, viewMenuStatusBar, menuItem3, viewMenuGraph });
            viewMenu.Text = "View";
            languageProvider.SetTranslationID(viewMenu, "LKEY_27");
            idProvider.SetId(viewMenuToolbar, "View.Toolbar");
            viewMenuToolbar.Index = 0;
            viewMenuToolbar.Text = "Toolbar";
            languageProvider.SetTranslationID(viewMenuToolbar, "LKEY_28");
            idProvider.SetId(viewMenuStatusBar, "View.StatusBar");
            viewMenuStatusBar.Index = 1;
            viewMenuStatusBar.Text = "Status Bar";
            languageProvider.SetTranslationID(viewMenuStatusBar, "LKEY_29");
            menuItem3.Index = 2;
            menuItem3.Text = "-";
            idProvider.SetId(viewMenuGraph, "View.Graph");
            viewMenuGraph.Index = 3;
            viewMenuGraph.Text = "Graph";
            languageProvider.SetTranslationID(viewMenuGraph, "LKEY_30");
            idProvider.SetId(optionsMenu, "Options");
            optionsMenu.Index = 3;
            optionsMenu.MenuItems.AddRange(new MenuItem[] { optionsMenuRecord, optionsMenuTimerSettings, optionsMenuTimerStart, optionsMenuTimerStop });
            optionsMenu.Text = "Options";
            languageProvider.SetTranslationID(optionsMenu, "LKEY_31");
            idProvider.SetId(optionsMenuRecord, "Options.RecordSettings");
            optionsMenuRecord.Index = 0;
            optionsMenuRecord.Text = "Record Settings";
            languageProvider.SetTranslationID(optionsMenuRecord, "LKEY_32");
            idProvider.SetId(optionsMenuTimerSettings, "Options.TimerSettings");
            optionsMenuTimerSettings.Index = 1;
            optionsMenuTimerSettings.Text = "Timer Settings";
            languageProvider.SetTranslationID(optionsMenuTimerSettings, "LKEY_90");
            idProvider.SetId(optionsMenuTimerStart, "Options.TimerStart");
            optionsMenuTimerStart.Index = 2;
            optionsMenuTimerStart.Text = "Start Timer";
            languageProvider.SetTranslationID(optionsMenuTimerStart, "LKEY_72");
            optionsMenuTimerStop.Enabled = false;
            idProvider.SetId(optionsMenuTimerStop, "Options.TimerStop");
            optionsMenuTimerStop.Index = 3;
            optionsMenuTimerStop.Text = "Stop Timer";
            languageProvider.SetTranslationID(optionsMenuTimerStop, "LKEY_75");
            idProvider.SetId(helpMenu, "Help");
            helpMenu.Index = 4;
            helpMenu.MenuItems.AddRange(new MenuItem[] { helpMenucontentandIndex });
            helpMenu.Text = "Help";
            languageProvider.SetTranslationID(helpMenu, "LKEY_33");
            idProvider.SetId(helpMenucontentandIndex, "Help.Contents");
            helpMenucontentandIndex.Index = 0;
            helpMenucontentandIndex.Text = "Content and Index";
            languageProvider.SetTranslationID(helpMenucontentandIndex, "LKEY_34");
            idProvider.SetId(mLogoZalleviaMenuItem, "LogoZallevia");
            mLogoZalleviaMenuItem.Index = 5;
            mLogoZalleviaMenuItem.OwnerDraw = true;
            mLogoZalleviaMenuItem.Text = "A";
            idProvider.SetId(menuContextCut, "Edit.Cut");
            menuContextCut.Index = 0;
            menuContextCut.Text = "Cut";
            languageProvider.SetTranslationID(menuContextCut, "LKEY_13");
            idProvider.SetId(menuContextCopy, "Edit.Copy");
            menuContextCopy.Index = 1;
            menuContextCopy.Text = "Copy";
            languageProvider.SetTranslationID(menuContextCopy, "LKEY_14");
            idProvider.SetId(menuContextPaste, "Edit.Paste");
            menuContextPaste.Index = 2;
            menuContextPaste.Text = "Paste";
            languageProvider.SetTranslationID(menuContextPaste, "LKEY_15");
            idProvider.SetId(menuContextInsCol, "Edit.Insert.Column");
            menuContextInsCol.Index = 0;
            menuContextInsCol.Text = "Column";
            languageProvider.SetTranslationID(menuContextInsCol, "LKEY_17");
            idProvider.SetId(menuContextInsRow, "Edit.Insert.Row");
            menuContextInsRow.Index = 1;
            menuContextInsRow.Text = "Row";
            languageProvider.SetTranslationID(menuContextInsRow, "LKEY_18");
            idProvider.SetId(menuContextDelCol, "Edit.Delete.Column");
            menuContextDelCol.Index = 0;
            menuContextDelCol.Text = "Column";
            languageProvider.SetTranslationID(menuContextDelCol, "LKEY_20");
            idProvider.SetId(menuContextDelRow, "Edit.Delete.Row");
            menuContextDelRow.Index = 1;
            menuContextDelRow.Text = "Row";
            languageProvider.SetTranslationID(menuContextDelRow, "LKEY_21");
            idProvider.SetId(menuContextInsertColumn, "Edit.Insert.Column");
            menuContextInsertColumn.Index = 5;
            menuContextInsertColumn.Text = "Insert Column";
            languageProvider.SetTranslationID(menuContextInsertColumn, "LKEY_42");
            idProvider.SetId(menuContextDeleteColumn, "Edit.Delete.Column");
            menuContextDeleteColumn.Index = 6;
            menuContextDeleteColumn.Text = "Delete Column";
            languageProvider.SetTranslationID(menuContextDeleteColumn, "LKEY_43");
            idProvider.SetId(menuContextHideColumn, "Edit.HideColumn");
            menuContextHideColumn.Index = 7;
            menuContextHideColumn.Text = "Hide Column";
            languageProvider.SetTranslationID(menuContextHideColumn, "LKEY_22");
            idProvider.SetId(menuContextUnhideColumn, "Edit.UnhideColumn");
            menuContextUnhideColumn.Index = 8;
            menuContextUnhideColumn.Text = "Unhide Column";
            languageProvider.SetTranslationID(menuContextUnhideColumn, "LKEY_23");
            idProvider.SetId(menuContextColumnWidth, "Edit.SetColumnWidth");
            menuContextColumnWidth.Index = 9;
            menuContextColumnWidth.Text = "Column Width";
            languageProvider.SetTranslationID(menuContextColumnWidth, "LKEY_24");
            idProvider.SetId(menuContextProperties, "Edit.Properties");
            menuContextProperties.Index = 10;
            menuContextProperties.Text = "Properties";
            languageProvider.SetTranslationID(menuContextProperties, "LKEY_26");
            idProvider.SetId(menuContextInsertRow, "Edit.Insert.Row");
            menuContextInsertRow.Index = 11;
            menuContextInsertRow.Text = "Insert Row";
            languageProvider.SetTranslationID(menuContextInsertRow, "LKEY_44");
            idProvider.SetId(menuContextDeleteRow, "Edit.Delete.Row");
            menuContextDeleteRow.Index = 12;
            menuContextDeleteRow.Text = "Delete Row";
            languageProvider.SetTranslationID(menuContextDeleteRow, "LKEY_45");
            menuContextInsert.Index = 3;
            menuContextInsert.MenuItems.AddRange(new MenuItem[] { menuContextInsCol, menuContextInsRow });
            menuContextInsert.Text = "Insert";
            languageProvider.SetTranslationID(menuContextInsert, "LKEY_16");
            menuContextDelete.Index = 4;
            menuContextDelete.MenuItems.AddRange(new MenuItem[] { menuContextDelCol, menuContextDelRow });
            menuContextDelete.Text = "Delete";
            languageProvider.SetTranslationID(menuContextDelete, "LKEY_19");
            tbBtnImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tbBtnImageList.ImageStream")));
            tbBtnImageList.TransparentColor = System.Drawing.Color.Magenta;
            tbBtnImageList.Images.SetKeyName(0, "New.bmp");
            tbBtnImageList.Images.SetKeyName(1, "Open.bmp");
            tbBtnImageList.Images.SetKeyName(2, "Save.bmp");
            tbBtnImageList.Images.SetKeyName(3, "Print.bmp");
            tbBtnImageList.Images.SetKeyName(4, "record.bmp");
            tbBtnImageList.Images.SetKeyName(5, "insert.bmp");
            tbBtnImageList.Images.SetKeyName(6, "delete.bmp");
            tbBtnImageList.Images.SetKeyName(7, "clear.bmp");
            tbBtnImageList.Images.SetKeyName(8, "graph.bmp");
            dockPanel.ActiveAutoHideContent = null;
            dockPanel.AutoSize = true;
            dockPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            dockPanel.Dock = DockStyle.Fill;
            dockPanel.DockBackColor = SystemColors.Control;
            dockPanel.DockTabStatusDocument = false;
            dockPanel.DockTabStatusToolWindow = false;
            dockPanel.Font = new Font("Tahoma", 11, FontStyle.Regular, GraphicsUnit.World);
            dockPanel.Location = new Point(0, 0);
            dockPanel.Name = "dockPanel";
            dockPanel.Size = new Size(745, 462);
            dockPanelGradient1.EndColor = SystemColors.ControlLight;
            dockPanelGradient1.StartColor = SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = SystemColors.Control;
            tabGradient1.StartColor = SystemColors.Control;
            tabGradient1.TextColor = SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = SystemColors.ControlLightLight;
            tabGradient2.StartColor = SystemColors.ControlLightLight;
            tabGradient2.TextColor = SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = SystemColors.Control;
            dockPanelGradient2.StartColor = SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = SystemColors.ControlLight;
            tabGradient3.StartColor = SystemColors.ControlLight;
            tabGradient3.TextColor = SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = SystemColors.Control;
            tabGradient5.StartColor = SystemColors.Control;
            tabGradient5.TextColor = SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = SystemColors.ControlLight;
            dockPanelGradient3.StartColor = SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            dockPanel.Skin = dockPanelSkin1;
            dockPanel.TabIndex = 3;
            statusBar.Location = new Point(0, 462);
            statusBar.Name = "statusBar";
            statusBar.Panels.AddRange(new StatusBarPanel[] { statusBarPanelIndex, statusBarPanelSetting, statusBarPanelUnit, statusBarPanelDescription });
            statusBar.ShowPanels = true;
            statusBar.Size = new Size(745, 22);
            statusBar.TabIndex = 7;
            statusBar.Text = "lvStatusBar1";
            statusBarPanelIndex.Name = "statusBarPanelIndex";
            statusBarPanelIndex.Text = "statusBarPanel1";
            statusBarPanelSetting.Name = "statusBarPanelSetting";
            statusBarPanelSetting.Text = "statusBarPanel2";
            statusBarPanelUnit.Name = "statusBarPanelUnit";
            statusBarPanelUnit.Text = "statusBarPanel1";
            statusBarPanelUnit.Width = 50;
            statusBarPanelDescription.AutoSize = StatusBarPanelAutoSize.Spring;
            statusBarPanelDescription.Name = "statusBarPanelDescription";
            statusBarPanelDescription.Text = "statusBarPanel1";
            statusBarPanelDescription.Width = 478;
            contextMenu.MenuItems.AddRange(new MenuItem[] { menuContextCut, menuContextCopy, menuContextPaste, menuContextInsert, menuContextDelete, menuContextInsertColumn, menuContextDeleteColumn, menuContextHideColumn, menuContextUnhideColumn, menuContextColumnWidth, menuContextProperties, menuContextInsertRow, menuContextDeleteRow });
            contextMenu.ParentForm = this;
            lvToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            lvToolStrip.Items.AddRange(new ToolStripItem[] { tsBtnNew, tsBtnOpen, tsBtnSave, tsBtnPrint, toolStripSeparator1, tsBtnRecordData, tsBtnRecordSettings, tsBtnInsertRow, tsBtnDeleteRow, tsBtnClearTable, toolStripSeparator2, tsBtnGraph, tsBtnTimerSettings, tsBtnTimerStart, tsBtnTimerStop });
            lvToolStrip.Location = new Point(0, 0);
            lvToolStrip.Name = "lvToolStrip";
            lvToolStrip.Size = new Size(745, 25);
            lvToolStrip.TabIndex = 9;
            lvToolStrip.Text = "lvToolStrip1";
            tsBtnNew.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnNew.Image = Properties.Resources.New;
            tsBtnNew.ImageTransparentColor = Color.Magenta;
            tsBtnNew.Name = "tsBtnNew";
            tsBtnNew.Size = new Size(23, 22);
            tsBtnNew.Tag = "File.New";
            tsBtnNew.Text = "toolStripButton1";
            tsBtnNew.Click += new EventHandler(OnToolstripButtonClick);
            tsBtnOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnOpen.Image = Properties.Resources.Open;
            tsBtnOpen.ImageTransparentColor = Color.Magenta;
            tsBtnOpen.Name = "tsBtnOpen";
            tsBtnOpen.Size = new Size(23, 22);
            tsBtnOpen.Tag = "File.Open";
            tsBtnOpen.Text = "toolStripButton1";
            tsBtnOpen.Click += new EventHandler(OnToolstripButtonClick);
            tsBtnSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnSave.Image = Properties.Resources.Save;
            tsBtnSave.ImageTransparentColor = Color.Magenta;
            tsBtnSave.Name = "tsBtnSave";
            tsBtnSave.Size = new Size(23, 22);
            tsBtnSave.Tag = "File.Save";
            tsBtnSave.Text = "toolStripButton1";
            tsBtnSave.Click += new EventHandler(OnToolstripButtonClick);
            tsBtnPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnPrint.Image = Properties.Resources.Print;
            tsBtnPrint.ImageTransparentColor = Color.Magenta;
            tsBtnPrint.Name = "tsBtnPrint";
            tsBtnPrint.Size = new Size(23, 22);
            tsBtnPrint.Tag = "File.Print";
            tsBtnPrint.Text = "toolStripButton1";
            tsBtnPrint.Click += new EventHandler(OnToolstripButtonClick);
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 25);
            tsBtnRecordData.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnRecordData.Image = Properties.Resources.record;
            tsBtnRecordData.ImageTransparentColor = Color.Magenta;
            tsBtnRecordData.Name = "tsBtnRecordData";
            tsBtnRecordData.Size = new Size(23, 22);
            tsBtnRecordData.Tag = "Edit.RecordData";
            tsBtnRecordData.Text = "toolStripButton1";
            tsBtnRecordData.Click += new EventHandler(OnToolstripButtonClick);
            tsBtnRecordSettings.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnRecordSettings.Image = Properties.Resources.recordSettings;
            tsBtnRecordSettings.ImageTransparentColor = Color.Magenta;
            tsBtnRecordSettings.Name = "tsBtnRecordSettings";
            tsBtnRecordSettings.Size = new Size(23, 22);
            tsBtnRecordSettings.Tag = "Options.RecordSettings";
            tsBtnRecordSettings.Text = "toolStripButton1";
            tsBtnRecordSettings.Click += new EventHandler(OnToolstripButtonClick);
            tsBtnInsertRow.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnInsertRow.Image = Properties.Resources.insert;
            tsBtnInsertRow.ImageTransparentColor = Color.Magenta;
            tsBtnInsertRow.Name = "tsBtnInsertRow";
            tsBtnInsertRow.Size = new Size(23, 22);
            tsBtnInsertRow.Tag = "Edit.Insert.Row";
            tsBtnInsertRow.Text = "toolStripButton1";
            tsBtnInsertRow.Click += new EventHandler(OnToolstripButtonClick);
            tsBtnDeleteRow.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnDeleteRow.Image = Properties.Resources.delete;
            tsBtnDeleteRow.ImageTransparentColor = Color.Magenta;
            tsBtnDeleteRow.Name = "tsBtnDeleteRow";
            tsBtnDeleteRow.Size = new Size(23, 22);
            tsBtnDeleteRow.Tag = "Edit.Delete.Row";
            tsBtnDeleteRow.Text = "toolStripButton1";
            tsBtnDeleteRow.Click += new EventHandler(OnToolstripButtonClick);
            tsBtnClearTable.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnClearTable.Image = Properties.Resources.clear1;
            tsBtnClearTable.ImageTransparentColor = Color.Magenta;
            tsBtnClearTable.Name = "tsBtnClearTable";
            tsBtnClearTable.Size = new Size(23, 22);
            tsBtnClearTable.Tag = "Edit.ClearDataTable";
            tsBtnClearTable.Text = "toolStripButton1";
            tsBtnClearTable.Click += new EventHandler(OnToolstripButtonClick);
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 25);
            tsBtnGraph.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnGraph.Image = Properties.Resources.graph1;
            tsBtnGraph.ImageTransparentColor = Color.Magenta;
            tsBtnGraph.Name = "tsBtnGraph";
            tsBtnGraph.Size = new Size(23, 22);
            tsBtnGraph.Tag = "View.Graph";
            tsBtnGraph.Text = "toolStripButton1";
            tsBtnGraph.Click += new EventHandler(OnToolstripButtonClick);
            tsBtnTimerSettings.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnTimerSettings.Image = Properties.Resources.timerSettings;
            tsBtnTimerSettings.ImageScaling = ToolStripItemImageScaling.None;
            tsBtnTimerSettings.ImageTransparentColor = Color.Magenta;
            tsBtnTimerSettings.Name = "tsBtnTimerSettings";
            tsBtnTimerSettings.Size = new Size(23, 22);
            tsBtnTimerSettings.Tag = "Options.TimerSettings";
            tsBtnTimerSettings.Text = "toolStripButton1";
            tsBtnTimerSettings.Click += new EventHandler(OnToolstripButtonClick);
            tsBtnTimerStart.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnTimerStart.Image = Properties.Resources.timerStart;
            tsBtnTimerStart.ImageScaling = ToolStripItemImageScaling.None;
            tsBtnTimerStart.ImageTransparentColor = Color.Magenta;
            tsBtnTimerStart.Name = "tsBtnTimerStart";
            tsBtnTimerStart.Size = new Size(23, 22);
            tsBtnTimerStart.Tag = "Options.TimerStart";
            tsBtnTimerStart.Text = "toolStripButton1";
            tsBtnTimerStart.Click += new EventHandler(OnToolstripButtonClick);
            tsBtnTimerStop.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnTimerStop.Enabled = false;
            tsBtnTimerStop.Image = Properties.Resources.timerStop;
            tsBtnTimerStop.ImageScaling = ToolStripItemImageScaling.None;
            tsBtnTimerStop.ImageTransparentColor = Color.Magenta;
            tsBtnTimerStop.Name = "tsBtnTimerStop";
            tsBtnTimerStop.Size = new Size(23, 22);
            tsBtnTimerStop.Tag = "Options.TimerStop";
            tsBtnTimerStop.Text = "toolStripButton1";
            tsBtnTimerStop.Click += new EventHandler(OnToolstripButtonClick);
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2, Column3 });
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.IsClickable = true;
            dataGridView.Location = new Point(0, 25);
            dataGridView.Name = "dataGridView";
            dataGridView.Size = new Size(745, 437);
            dataGridView.TabIndex = 11;
            dataGridView.CellClick += new DataGridViewCellEventHandler(OnCellClick);
            dataGridView.CellMouseClick += new DataGridViewCellMouseEventHandler(OnCellMouseClick);
            dataGridView.CellValidated += new DataGridViewCellEventHandler(OnCellValidated);
            dataGridView.CellValidating += new DataGridViewCellValidatingEventHandler(OnCellValidating);
            dataGridView.CellValueChanged += new DataGridViewCellEventHandler(OnCellValueChanged);
            dataGridView.ColumnRemoved += new DataGridViewColumnEventHandler(OnColumnRemoved);
            dataGridView.ColumnWidthChanged += new DataGridViewColumnEventHandler(OnColumnWidthChanged);
            dataGridView.SelectionChanged += new EventHandler(OnSelectionChanged);
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column1.DefaultCellStyle = dataGridViewCellStyle5;
            Column1.HeaderText = "Column1";
            Column1.Name = "Column1";
            Column2.HeaderText = "Column2";
            Column2.Name = "Column2";
            Column3.HeaderText = "Column3";
            Column3.Name = "Column3";
            ClientSize = new Size(745, 484);
            Controls.Add(dataGridView);
            Controls.Add(lvToolStrip);
            Controls.Add(dockPanel);
            Controls.Add(statusBar);
            FormBorderStyle = FormBorderStyle.Sizable;
            HelpFileName = "DataTableNET0.chm";
            HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\DataTableNET0.chm";
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            IsMdiContainer = true;
            Menu = mainMenu;
            Name = "LVDataTableModuleForm";
            mHelpProvider.SetShowHelp(this, true);
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "Data Table";
            Closing += new CancelEventHandler(OnClosing);
            Load += new EventHandler(OnLoad);
            ((ISupportInitialize)statusBarPanelIndex).EndInit();
            ((ISupportInitialize)statusBarPanelSetting).EndInit();
            ((ISupportInitialize)statusBarPanelUnit).EndInit();
            ((ISupportInitialize)statusBarPanelDescription).EndInit();
            lvToolStrip.ResumeLayout(false);
            lvToolStrip.PerformLayout();
            ((ISupportInitialize)dataGridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Initialize runs here rather than in the constructor, so the grid, dialogs and
            // request thread are built while the form loads.
            Initialize();

            TranslateAboutDialog();
            UpdateTitleText();

            // The form's load is held for one second before returning.
            System.Threading.Thread.Sleep(1000);
        }

        /// <summary>
        /// If the file is unsaved, the user is offered to save it. Cancel keeps the form open.
        /// Otherwise the request thread is aborted and focus returns to the parent window.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (((LVDataTableFile)fileMgr.CurrentFile).Modified)
            {
                DialogResult result = DialogResult.None;
                if (fileMgr != null)
                {
                    // The grid is copied into the file object before the close prompt, so a save
                    // from that prompt writes the current cells.
                    MakeFile();
                    LVDataTable.GetApp().ModifyData();
                    // CloseFileWithResult returns the user's choice; only Cancel keeps the form
                    // open, with the request thread still running.
                    result = CloseFileWithResult(fileMgr, fileMgr.CurrentID);
                }
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // The request thread loops forever on its events, so it has to be stopped explicitly
            // when the form closes.
            requestManager.Abort();

            // Activation and focus go back to the parent window known to the app, passed as a
            // 32-bit handle value.
            Win32.SetActiveWindow(((IntPtr)LVDataTable.GetApp().GetWndParent()).ToInt32());
            Win32.SetFocus(((IntPtr)LVDataTable.GetApp().GetWndParent()).ToInt32());
        }

        /// <summary>
        /// Rebuilds the grid with nbrCol columns named A, B, C… and nbrRow empty rows. columnsInfo
        /// is rebuilt alongside it, and the two must stay index-aligned: columnsInfo[i] always
        /// describes dataGridView.Columns[i]. Headers are computed as 'A' + i, so past 26 columns
        /// they run beyond 'Z' into other characters.
        /// </summary>
        private void InitGrid(int nbrRow, int nbrCol)
        {
            // RefreshEdit drops any value still being typed, so it is not committed into a column
            // that is about to be removed.
            dataGridView.RefreshEdit();
            dataGridView.Columns.Clear();
            // Column or row header selection mode left by earlier clicks is reset to plain cell
            // selection.
            dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            columnsInfo = new ArrayList(nbrCol);

            char colName = 'A';

            for (int i = 0; i < nbrCol; i++)
            {
                // Columns are named "C0", "C1" and so on, and headed "A", "B" and so on; for
                // example, i = 2 gives the name "C2" and the header "C".
                dataGridView.Columns.Add("C" + i.ToString(), "");
                dataGridView.Columns[i].HeaderText = Convert.ToChar(colName + i).ToString();
                dataGridView.Columns[i].MinimumWidth = 2;
                dataGridView.Columns[i].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                // Each new LVColumnInfo starts with the header letter as its label, so
                // GetGraphSetting lists "A", "B" and so on for columns that have no settings.
                columnsInfo.Add(new LVColumnInfo(i));
                ((LVColumnInfo)columnsInfo[i]).Label = dataGridView.Columns[i].HeaderText;
            }

            InitRows(nbrRow);
            // The status bar is blanked because its column fields described the old grid.
            statusBar.Panels["statusBarPanelIndex"].Text = "";
            statusBar.Panels["statusBarPanelSetting"].Text = "";
            statusBar.Panels["statusBarPanelUnit"].Text = "";
            statusBar.Panels["statusBarPanelDescription"].Text = "";
            // The column numbers given to the dialog by SetColNumber belonged to the old grid and
            // are cleared.
            recordSettingsForm.ResetAllColNumber();
            // A fresh grid has no record settings applied yet. The next Record or Start asks for
            // settings first.
            newTable = true;
        }

        /// <summary>
        /// Clears the data but keeps the columns. One extra row appears beyond nbrRow as the grid's
        /// new-row placeholder, which is why several loops stop at Rows.Count - 1.
        /// </summary>
        private void InitRows(int nbrRow)
        {
            dataGridView.Rows.Clear();
            // Rows.Add(n) adds n empty rows before the placeholder, giving n + 1 rows in all.
            dataGridView.Rows.Add(nbrRow);
            NumberRows();
            // Row headers are widened to fit the longest number, for example "100".
            dataGridView.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
        }

        /// <summary>
        /// Renumbers row headers from 1 and skips the new-row placeholder. It must be called after
        /// any insert or delete, because header values do not move with the rows.
        /// </summary>
        private void NumberRows()
        {
            // For example, after the third of five rows is deleted, the remaining rows read 1 to 4
            // again.
            int i = 1;
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                if (!(row.IsNewRow))
                {
                    row.HeaderCell.Value = i.ToString();
                    i++;
                }
            }
        }

        /// <summary>
        /// Shows the record settings dialog and, on OK, rebuilds the grid with at least
        /// DEFAULT_NBR_COL columns, or more if more settings are enabled (for example 30 enabled
        /// settings give 30 columns). Returns false only on Cancel.
        /// </summary>
        private bool AskSettingsToRecord()
        {
            recordSettingsForm.ShowDialog();

            if (recordSettingsForm.DialogResult == DialogResult.OK)
            {
                if (GetNumberSettingsToRecord() <= DEFAULT_NBR_COL)
                {
                    InitGrid(DEFAULT_NBR_ROW, DEFAULT_NBR_COL);
                    ((LVDataTableFile)fileMgr.CurrentFile).NbrCol = DEFAULT_NBR_COL;
                }
                else
                {
                    InitGrid(DEFAULT_NBR_ROW, GetNumberSettingsToRecord());
                    ((LVDataTableFile)fileMgr.CurrentFile).NbrCol = GetNumberSettingsToRecord();
                }

                ChangeRecordSettings();
            }

            return !(recordSettingsForm.DialogResult == DialogResult.Cancel);
        }

        /// <summary>
        /// Assigns each enabled setting to the next free column, in dialog order, starting at
        /// column 0. The column chosen is reported back to the dialog with SetColNumber so that
        /// later data can be matched. Disabled settings use no column. The grid must already have
        /// at least as many columns as enabled settings.
        /// </summary>
        private void ChangeRecordSettings()
        {
            ArrayList settings = new ArrayList();
            String instrumentStr;
            String itemStr;
            String modeStr;
            String unitStr;
            String inputStr;

            int columnNbrForSettings = 0;

            LVModule module = LVDataTable.GetApp().Module;

            // The table stops counting as new as soon as settings are applied, so Record Data no
            // longer asks for them.
            newTable = false;

            // settings holds one ArrayList of LVRecordSetting per instrument; i is the instrument
            // and j the setting within it.
            settings = recordSettingsForm.GetSettingsToRecord();

            for (int i = 0; i < settings.Count; i++)
            {
                ArrayList recordComplement = new ArrayList();

                for (int j = 0; j < ((ArrayList)settings[i]).Count; j++)
                {
                    instrumentStr = ((LVRecordSetting)((ArrayList)settings[i])[j]).Instrument;
                    itemStr = ((LVRecordSetting)((ArrayList)settings[i])[j]).Item;
                    modeStr = ((LVRecordSetting)((ArrayList)settings[i])[j]).Mode;
                    unitStr = ((LVRecordSetting)((ArrayList)settings[i])[j]).Unit;
                    inputStr = ((LVRecordSetting)((ArrayList)settings[i])[j]).Input;

                    // For example, instrument 0 with settings [on, off, on] and instrument 1 with
                    // [on] fill columns 0, 1 and 2, reported as SetColNumber(0,0,0), (0,2,1) and
                    // (1,0,2).
                    if (((LVRecordSetting)((ArrayList)settings[i])[j]).Enabled)
                    {
                        ((LVColumnInfo)columnsInfo[columnNbrForSettings]).Instrument = instrumentStr;
                        ((LVColumnInfo)columnsInfo[columnNbrForSettings]).Item = itemStr;
                        ((LVColumnInfo)columnsInfo[columnNbrForSettings]).Mode = modeStr;
                        ((LVColumnInfo)columnsInfo[columnNbrForSettings]).Label = itemStr;
                        ((LVColumnInfo)columnsInfo[columnNbrForSettings]).Unit = unitStr;
                        ((LVColumnInfo)columnsInfo[columnNbrForSettings]).Input = inputStr;

                        // The item text becomes both the grid column's Name and the column's
                        // label, replacing the "C" name and the letter.
                        dataGridView.Columns[columnNbrForSettings].Name = itemStr;

                        MakeHeaderText(columnNbrForSettings);

                        recordSettingsForm.SetColNumber(i, j, columnNbrForSettings);

                        columnNbrForSettings++;
                    }
                }
            }
        }

        /// <summary>
        /// Counts the enabled settings across all instruments. This count sizes the grid in
        /// AskSettingsToRecord and in RecordSettings.
        /// </summary>
        private int GetNumberSettingsToRecord()
        {
            ArrayList settings = new ArrayList();
            int nbrSettings = 0;

            settings = recordSettingsForm.GetSettingsToRecord();

            // For example, settings [on, off, on] and [on] count 3.
            for (int i = 0; i < settings.Count; i++)
            {
                for (int j = 0; j < ((ArrayList)settings[i]).Count; j++)
                {
                    if (((LVRecordSetting)((ArrayList)settings[i])[j]).Enabled)
                    {
                        nbrSettings++;
                    }
                }
            }

            return nbrSettings;
        }

        /// <summary>
        /// Sets the selection mode and which edit commands are available. Column commands are for a
        /// column header click (row -1), row commands for a row header click (column -1), and
        /// clipboard commands for a cell.
        /// </summary>
        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The top-left corner gives -1 for both indexes, so both modes are set in turn, ending
            // with row header selection, and every command below comes out hidden or disabled.
            if (e.RowIndex == -1)
            {
                dataGridView.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
            }

            if (e.ColumnIndex == -1)
            {
                dataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            }

            // Clipboard commands need a real cell, with both indexes 0 or more.
            menuContextCut.Visible = e.RowIndex > -1 && e.ColumnIndex > -1;
            editMenuCut.Enabled = e.RowIndex > -1 && e.ColumnIndex > -1;

            menuContextCopy.Visible = e.RowIndex > -1 && e.ColumnIndex > -1;
            editMenuCopy.Enabled = e.RowIndex > -1 && e.ColumnIndex > -1;

            menuContextPaste.Visible = e.RowIndex > -1 && e.ColumnIndex > -1;
            editMenuPaste.Enabled = e.RowIndex > -1 && e.ColumnIndex > -1;

            // The Insert and Delete submenus stay hidden; the flat Insert and Delete Column and
            // Row items are shown instead.
            menuContextInsert.Visible = false;
            menuContextDelete.Visible = false;

            // Column commands need a column header: row -1 and a real column.
            menuContextInsertColumn.Visible = e.RowIndex == -1 && e.ColumnIndex > -1;
            editMenuInsertCol.Enabled = e.RowIndex == -1 && e.ColumnIndex > -1;

            menuContextDeleteColumn.Visible = e.RowIndex == -1 && e.ColumnIndex > -1;
            editMenuDeleteCol.Enabled = e.RowIndex == -1 && e.ColumnIndex > -1;

            menuContextHideColumn.Visible = e.RowIndex == -1 && e.ColumnIndex > -1;
            editMenuHideCol.Enabled = e.RowIndex == -1 && e.ColumnIndex > -1;

            menuContextUnhideColumn.Visible = e.RowIndex == -1 && e.ColumnIndex > -1;
            editMenuUnhideCol.Enabled = e.RowIndex == -1 && e.ColumnIndex > -1;

            menuContextColumnWidth.Visible = e.RowIndex == -1 && e.ColumnIndex > -1;
            editMenuSetColWidth.Enabled = e.RowIndex == -1 && e.ColumnIndex > -1;

            menuContextProperties.Visible = e.RowIndex == -1 && e.ColumnIndex > -1;
            editMenuProperties.Enabled = e.RowIndex == -1 && e.ColumnIndex > -1;

            // Row commands need a row header: column -1 and a real row.
            menuContextInsertRow.Visible = e.RowIndex > -1 && e.ColumnIndex == -1;
            editMenuInsertRow.Enabled = e.RowIndex > -1 && e.ColumnIndex == -1;

            menuContextDeleteRow.Visible = e.RowIndex > -1 && e.ColumnIndex == -1;
            editMenuDeleteRow.Enabled = e.RowIndex > -1 && e.ColumnIndex == -1;

            UpdateStatusBar(e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// On right click, the clicked header or cell is selected unless it is already inside the
        /// selection. The context items that fit the clicked area are shown, and the menu opens at
        /// the mouse position relative to the form.
        /// </summary>
        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right click inside the current selection keeps it, so the chosen command
                // applies to the whole selection.
                if (!IsClickedCellInsideSelectedCells(e.ColumnIndex, e.RowIndex))
                {
                    dataGridView.ClearSelection();
                }

                if (e.ColumnIndex == -1)
                {
                    // On the corner, where both indexes are -1, nothing is selected.
                    if (e.RowIndex != -1)
                    {
                        dataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                        dataGridView.Rows[e.RowIndex].Selected = true;
                    }
                }
                else if (e.RowIndex == -1)
                {
                    dataGridView.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
                    dataGridView.Columns[e.ColumnIndex].Selected = true;
                }
                else if (dataGridView.SelectedCells.Count <= 1)
                {
                    // After a cleared selection, or with at most one selected cell, the clicked
                    // cell alone becomes selected.
                    dataGridView.ClearSelection();
                    dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
                }

                menuContextCut.Visible = e.RowIndex > -1 && e.ColumnIndex > -1;
                menuContextCopy.Visible = e.RowIndex > -1 && e.ColumnIndex > -1;
                menuContextPaste.Visible = e.RowIndex > -1 && e.ColumnIndex > -1;
                menuContextInsert.Visible = false;
                menuContextDelete.Visible = false;

                menuContextInsertColumn.Visible = e.RowIndex == -1 && e.ColumnIndex > -1;
                menuContextDeleteColumn.Visible = e.RowIndex == -1 && e.ColumnIndex > -1;
                menuContextHideColumn.Visible = e.RowIndex == -1 && e.ColumnIndex > -1;
                menuContextUnhideColumn.Visible = e.RowIndex == -1 && e.ColumnIndex > -1;
                menuContextColumnWidth.Visible = e.RowIndex == -1 && e.ColumnIndex > -1;
                menuContextProperties.Visible = e.RowIndex == -1 && e.ColumnIndex > -1;

                menuContextInsertRow.Visible = e.RowIndex > -1 && e.ColumnIndex == -1;
                menuContextDeleteRow.Visible = e.RowIndex > -1 && e.ColumnIndex == -1;

                Point location = new Point();
                int posX = System.Windows.Forms.Control.MousePosition.X;
                int posY = System.Windows.Forms.Control.MousePosition.Y;

                // MousePosition is in screen coordinates; subtracting the form's and the grid's
                // locations gives the point passed to Show, for example mouse 500,400 with the
                // form at 100,50 and the grid at 0,25 gives 400,325.
                location.X = posX - this.Location.X - dataGridView.Location.X;
                location.Y = posY - this.Location.Y - dataGridView.Location.Y;

                // The menu is shown relative to this form; the chosen item then runs through
                // OnContextMenuItemClick.
                contextMenu.Show((Control)this, location);
            }
        }

        private void OnHeaderMouseDown(object sender, MouseEventArgs e)
        {
            // HitTest gives -1 for the missing index, for example RowIndex -1 on a column header,
            // which is what OnCellClick expects for header clicks.
            DataGridView.HitTestInfo hit = dataGridView.HitTest(e.X, e.Y);
            if (hit.Type == DataGridViewHitTestType.ColumnHeader || hit.Type == DataGridViewHitTestType.RowHeader)
            {
                OnCellClick(sender, new DataGridViewCellEventArgs(hit.ColumnIndex, hit.RowIndex));
                // The original MouseEventArgs are passed on, so the button is kept and only a
                // right press opens the context menu.
                OnCellMouseClick(sender, new DataGridViewCellMouseEventArgs(hit.ColumnIndex, hit.RowIndex, e.X, e.Y, e));
            }
        }

        private void OnContextMenuItemClick(object sender, System.EventArgs e)
        {
            // Context items carry the same ids as the main menu items, so both reach the same
            // command.
            ProcessCommand(idProvider.GetId((MenuItem)sender));
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Runs after every selection change, including those made by commands, so the status
            // bar follows the cursor.
            UpdateStatusBar(dataGridView.CurrentCell.RowIndex, dataGridView.CurrentCell.ColumnIndex);
        }

        /// <summary>
        /// Checks whether the right-clicked cell lies in the rectangle spanned by the selection.
        /// The ends of the rectangle are inferred from the first and last entries of SelectedCells.
        /// When only one axis differs, the other size is derived from the count. For example, 6
        /// cells across columns 2..4 on one row give 6/3 = 2 rows. Header clicks (-1) are treated
        /// as index 0.
        /// </summary>
        private bool IsClickedCellInsideSelectedCells(int clickedCellColumnIndex, int clickedCellRowIndex)
        {
            // An empty selection means the click is outside it.
            if (dataGridView.SelectedCells.Count == 0)
            {
                return false;
            }

            int lastIndex = dataGridView.SelectedCells.Count - 1;
            int firstCol = dataGridView.SelectedCells[0].ColumnIndex;
            int lastCol = dataGridView.SelectedCells[lastIndex].ColumnIndex;
            int firstRow = dataGridView.SelectedCells[0].RowIndex;
            int lastRow = dataGridView.SelectedCells[lastIndex].RowIndex;

            if (firstCol != lastCol && firstRow == lastRow)
            {
                int nbrCol = Math.Abs(lastCol - firstCol) + 1;
                int nbrRow = dataGridView.SelectedCells.Count / nbrCol; // Pointer du nouveau si première col d'une sous-grille cliqué
                firstRow = lastRow - nbrRow + 1;
            }
            else if (firstCol == lastCol && firstRow != lastRow)
            {
                // Vertical case: 6 cells spanning rows 1 to 3 of one column give 6 / 3 = 2
                // columns, so firstCol = lastCol - 1.
                int nbrRow = Math.Abs(lastRow - firstRow) + 1;
                int nbrCol = dataGridView.SelectedCells.Count / nbrRow;
                firstCol = lastCol - nbrCol + 1;
            }

            // The ends are put in order, since the first entry of SelectedCells may be either
            // corner.
            if (firstCol > lastCol)
            {
                int colAux = firstCol;
                firstCol = lastCol;
                lastCol = colAux;
            }

            if (firstRow > lastRow)
            {
                int rowAux = firstRow;
                firstRow = lastRow;
                lastRow = rowAux;
            }

            if (clickedCellColumnIndex == -1)
            {
                clickedCellColumnIndex = 0;
            }

            if (clickedCellRowIndex == -1)
            {
                clickedCellRowIndex = 0;
            }

            if (clickedCellColumnIndex >= firstCol && clickedCellColumnIndex <= lastCol &&
                clickedCellRowIndex >= firstRow && clickedCellRowIndex <= lastRow)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows row and column numbers starting at 1, with the column's label, unit and
        /// description. It can be called from any thread; off the UI thread it posts itself with
        /// BeginInvoke. A negative column index clears the column fields.
        /// </summary>
        private void UpdateStatusBar(int rowIndex, int colIndex)
        {
            if (statusBar.InvokeRequired)
            {
                statusBar.BeginInvoke(new UpdatestatusBarDelegate(UpdateStatusBar), new object[] { rowIndex, colIndex });
                return;
            }

            // For example, row 0 and column 2 show " Row: 1 Col: 3"; a header click with index -1
            // shows 0.
            statusBar.Panels["statusBarPanelIndex"].Text = " Row: " + (rowIndex + 1).ToString() + " Col: " + (colIndex + 1).ToString();

            // Column fields need the dialog to exist and a real column; the label, unit and
            // description come from columnsInfo at that index.
            if (recordSettingsForm != null && colIndex >= 0)
            {
                statusBar.Panels["statusBarPanelSetting"].Text = " " + ((LVColumnInfo)columnsInfo[colIndex]).Label;
                statusBar.Panels["statusBarPanelUnit"].Text = " " + ((LVColumnInfo)columnsInfo[colIndex]).Unit;
                statusBar.Panels["statusBarPanelDescription"].Text = " " + ((LVColumnInfo)columnsInfo[colIndex]).Description;
            }
            else
            {
                statusBar.Panels["statusBarPanelSetting"].Text = "";
                statusBar.Panels["statusBarPanelUnit"].Text = "";
                statusBar.Panels["statusBarPanelDescription"].Text = "";
            }
        }

        /// <summary>
        /// The header stacks label, input and mode on separate lines, with the unit in brackets
        /// after the mode when there is one. For example: "V\nCH1\nDC (mV)". The column info is
        /// also saved into the file.
        /// </summary>
        private void MakeHeaderText(int colNo)
        {
            string label = ((LVColumnInfo)columnsInfo[colNo]).Label;
            string mode = ((LVColumnInfo)columnsInfo[colNo]).Mode;
            string unit = ((LVColumnInfo)columnsInfo[colNo]).Unit;
            string input = ((LVColumnInfo)columnsInfo[colNo]).Input;

            // Cases by which parts are set: unit "mV" with input "" and mode "DC" gives "label\nDC
            // (mV)", and with mode "" gives "label\n (mV)"; unit "" with input "CH1" and mode ""
            // gives "label\nCH1"; unit and input both "" give the label alone, dropping any mode.
            if (unit != "" && input != "")
            {
                dataGridView.Columns[colNo].HeaderText = label + "\n" + input + "\n" + mode + " (" + unit + ")";
            }
            else if (unit != "" && input == "")
            {
                dataGridView.Columns[colNo].HeaderText = label + "\n" + mode + " (" + unit + ")";
            }
            else if (unit == "" && input != "" && mode != "")
            {
                dataGridView.Columns[colNo].HeaderText = label + "\n" + input + "\n" + mode;
            }
            else if (unit == "" && input != "" && mode == "")
            {
                dataGridView.Columns[colNo].HeaderText = label + "\n" + input;
            }
            else //(unit == "" && input == "")
            {
                dataGridView.Columns[colNo].HeaderText = label;
            }

            ((LVDataTableFile)fileMgr.CurrentFile).SetColInfo(colNo, (LVColumnInfo)columnsInfo[colNo]);
        }

        /// <summary>
        /// Every width change, including Hide, Unhide and Set Column Width, is stored in
        /// columnsInfo and in the file, so LoadFile can restore it.
        /// </summary>
        private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            ((LVColumnInfo)columnsInfo[e.Column.Index]).Width = e.Column.Width;
            ((LVDataTableFile)fileMgr.CurrentFile).SetColInfo(e.Column.Index, (LVColumnInfo)columnsInfo[e.Column.Index]);
        }

        private void OnToolstripButtonClick(object sender, EventArgs e)
        {
            // The button's Tag holds the same command id as the matching menu item.
            string id = (string)((ToolStripButton)sender).Tag;
            ProcessCommand(id);
        }

        /// <summary>
        /// Rebuilds the grid from the current file: column info, widths, headers and cell values.
        /// fileOpening stops MakeFile from writing the half-built grid back into the file while
        /// cells are being filled.
        /// </summary>
        private void LoadFile()
        {
            ArrayList colData = new ArrayList();
            // Column and row counts come from the file and size the rebuilt grid.
            int nbrCol = ((LVDataTableFile)fileMgr.CurrentFile).NbrCol;
            int nbrRow = ((LVDataTableFile)fileMgr.CurrentFile).NbrRow;
            int maxRow = -1;

            fileOpening = true;

            // InitGrid sets newTable to true and rebuilds columnsInfo with letters; both are
            // overwritten from the file below.
            InitGrid(nbrRow, nbrCol);

            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                // Each column's info object is replaced by the one stored in the file.
                columnsInfo[i] = ((LVDataTableFile)fileMgr.CurrentFile).GetColInfo(i);
                dataGridView.Columns[i].Width = ((LVColumnInfo)columnsInfo[i]).Width;

                // MakeHeaderText also writes the info back into the file with SetColInfo.
                MakeHeaderText(i);

                colData = ((LVDataTableFile)fileMgr.CurrentFile).GetData(i);
                // Rows.Count - 1 skips the placeholder; colData is read with the same index, so
                // the file's data lists must hold NbrRow entries.
                for (int j = 0; j < dataGridView.Rows.Count - 1; j++)
                {
                    if (colData[j] != null)
                    {
                        // Values are put into the grid as strings, whatever type the file holds.
                        dataGridView.Rows[j].Cells[i].Value = colData[j].ToString();
                    }
                    if (colData[j] != null && j > maxRow)
                    {
                        maxRow = j;
                    }
                }
            }

            // Puts the cursor on the first row after the last row that holds data, so the next
            // reading is appended. If the file has no data, maxRow stays -1 and the cursor goes to
            // row 0.
            dataGridView.CurrentCell = dataGridView.Rows[maxRow + 1].Cells[0];

            fileOpening = false;
            UpdateStatusBar(dataGridView.CurrentCell.RowIndex, dataGridView.CurrentCell.ColumnIndex);
            ((LVDataTableFile)fileMgr.CurrentFile).Modified = false;
            // A loaded table is not new, so Record Data records at once without asking for
            // settings.
            newTable = false;
        }

        /// <summary>
        /// Copies column info and all cell values of the grid into the current file object. Empty
        /// cells are stored as null so the positions of rows are kept. The placeholder row is left
        /// out. While a file is loading this does nothing.
        /// </summary>
        private void MakeFile()
        {
            if (!fileOpening)
            {
                ((LVDataTableFile)fileMgr.CurrentFile).NbrCol = columnsInfo.Count;
                ((LVDataTableFile)fileMgr.CurrentFile).NbrRow = dataGridView.Rows.Count - 1;
                ArrayList colData;

                // Column info is copied for every column, so a width or label change is saved
                // along with the data.
                for (int i = 0; i < columnsInfo.Count; i++)
                {
                    ((LVDataTableFile)fileMgr.CurrentFile).SetColInfo(i, (LVColumnInfo)columnsInfo[i]);
                    colData = new ArrayList();
                    for (int j = 0; j < dataGridView.Rows.Count - 1; j++)
                    {
                        if (dataGridView.Rows[j].Cells[i].Value != null)
                        {
                            // ToString uses the current culture, so a float 2.5 may be stored as
                            // "2,5" under a culture with a decimal comma.
                            colData.Add(dataGridView.Rows[j].Cells[i].Value.ToString());
                        }
                        else
                        {
                            colData.Add(null);
                        }
                    }

                    ((LVDataTableFile)fileMgr.CurrentFile).SetData(i, colData);
                }
            }
        }

        /*Génère un ArrayList à deux dimensions (data), où
         * data[0] contient les labels,
         * data[1] contient les modes,
         * data[2] contient les unités,
         * data[i+3] contient la ligne i du tableau*/
        private void MakeExportFile()
        {
            ArrayList exportFileData = new ArrayList();
            ArrayList data = new ArrayList();
            for (int j = 0; j < columnsInfo.Count; j++)
            {
                // Spaces in labels become dashes, for example "Temp 1" becomes "Temp-1"; modes and
                // units are copied as they are.
                data.Add(((LVColumnInfo)columnsInfo[j]).Label.Replace(' ', '-'));
            }

            exportFileData.Add(data);

            data = new ArrayList();
            for (int j = 0; j < columnsInfo.Count; j++)
            {
                data.Add(((LVColumnInfo)columnsInfo[j]).Mode);
            }

            exportFileData.Add(data);

            data = new ArrayList();
            for (int j = 0; j < columnsInfo.Count; j++)
            {
                data.Add(((LVColumnInfo)columnsInfo[j]).Unit);
            }

            exportFileData.Add(data);

            // Every row except the placeholder is exported, empty rows included, with null for
            // each empty cell.
            for (int i = 0; i < dataGridView.Rows.Count - 1; i++)
            {
                data = new ArrayList();

                for (int j = 0; j < columnsInfo.Count; j++)
                {
                    if (dataGridView.Rows[i].Cells[j].Value != null)
                    {
                        data.Add(dataGridView.Rows[i].Cells[j].Value.ToString());
                    }
                    else
                    {
                        data.Add(null);
                    }
                }

                exportFileData.Add(data);
            }

            // The export object receives the full list; File.Export calls Export on it right
            // after.
            exportFile.Data = exportFileData;
        }

        /// <summary>
        /// Central dispatcher for menu, context menu and toolbar commands, looked up by their
        /// string ids. Any exception from a command is shown in a message box instead of being
        /// passed on.
        /// </summary>
        private void ProcessCommand(string id)
        {
            int openedFileId;
            LVDataTable app = LVDataTable.GetApp();
            LVModule module = LVDataTable.GetApp().Module;

            try
            {
                switch (id)
                {
                    case "File.New":
                        // MakeFile updates the file object, which may flag it as modified. The
                        // earlier flag is restored so the close prompt below appears only when the
                        // user really changed something.
                        bool modified = ((LVDataTableFile)fileMgr.CurrentFile).Modified;
                        MakeFile();
                        ((LVDataTableFile)fileMgr.CurrentFile).Modified = modified;

                        // Stopping the timer first keeps ticks from queuing readings for a grid
                        // that is about to be replaced.
                        ProcessCommand("Options.TimerStop");
                        initialTime = 0;
                        lastStartTime = 0;
                        lastStopDelay = 0;

                        // A new table is only created if the user does not cancel closing the
                        // current file. On Cancel the old grid stays as it is.
                        if (CloseFileWithResult(fileMgr, fileMgr.CurrentID) != DialogResult.Cancel)
                        {
                            // The grid is rebuilt only after the old file is closed; a new blank
                            // file then becomes current with Modified false.
                            InitGrid(DEFAULT_NBR_ROW, DEFAULT_NBR_COL);
                            int id1 = NewFile(fileMgr, new LVDataTableFile());
                            ((LVDataTableFile)fileMgr[id1]).Extension = fileMgr.NewFileDefaultExt;
                            ((LVDataTableFile)fileMgr[id1]).NbrCol = columnsInfo.Count;
                            ((LVDataTableFile)fileMgr[id1]).Modified = false;
                            app.ModifySettings();
                            app.ModifyData();
                        }
                        UpdateTitleText();
                        break;
                    case "File.Open":
                        // The new file is opened first and the old one closed afterwards. If
                        // closing the old file is cancelled, the newly opened file is closed and
                        // the old id is made current again. A negative index means nothing was
                        // opened. Only -1 reports an error; other negative values are treated as a
                        // silent abort.
                        int currentID = fileMgr.CurrentID;
                        openedFileId = OpenFile(fileMgr);

                        if (openedFileId >= 0)
                        {
                            if (CloseFileWithResult(fileMgr, currentID) == DialogResult.Cancel)
                            {
                                // The switch is undone: the opened file is closed without being
                                // loaded, and the old one is made current again.
                                CloseFile(fileMgr, openedFileId);
                                fileMgr.CurrentID = currentID;
                            }
                            else
                            {
                                // Only now is the grid rebuilt from the newly current file.
                                LoadFile();
                                app.ModifySettings();
                                app.ModifyData();

                                ProcessCommand("Options.TimerStop");
                                initialTime = 0;
                                lastStartTime = 0;
                                lastStopDelay = 0;
                            }
                        }
                        else
                        {
                            if (openedFileId == -1)
                            {
                                MessageBox.Show(Strings.LKEY_84, Strings.LKEY_56, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        UpdateTitleText();
                        break;
                    case "File.Save":
                        // The grid is copied into the file object before saving, so the saved file
                        // matches the screen.
                        MakeFile();
                        app.ModifyData();
                        SaveFile(fileMgr, fileMgr.CurrentID);
                        UpdateTitleText();
                        break;
                    case "File.SaveAs":
                        MakeFile();
                        app.ModifyData();
                        SaveFileAs(fileMgr, fileMgr.CurrentID);
                        UpdateTitleText();
                        break;
                    case "File.Export":
                        // MakeExportFile must run first; it copies the grid into exportFile.
                        MakeExportFile();
                        exportFile.Export();
                        break;
                    case "File.Print":
                        // PageNumber is reset so each job starts at the first page.
                        dataGridViewPrint.PageNumber = 0;
                        PrintDialog pd = new PrintDialog();
                        pd.Document = printDocument;
                        pd.AllowSomePages = true; //Cho phep chon pages
                        if (pd.ShowDialog() == DialogResult.OK)
                            printDocument.Print();
                        break;
                    case "File.PrintPreview":
                        dataGridViewPrint.PageNumber = 0;
                        PrintPreviewDialog printPreview = new PrintPreviewDialog();
                        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVDataTableModuleForm));
                        printPreview.Document = printDocument;
                        printPreview.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                        // The preview shows two pages side by side.
                        printPreview.PrintPreviewControl.Columns = 2;
                        printPreview.PrintPreviewControl.Rows = 1;
                        printPreview.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                        if (WindowState == FormWindowState.Maximized)
                        {
                            printPreview.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                        }
                        else
                        {
                            // A preview that is not maximized opens at 20,20 with the size of this
                            // form.
                            printPreview.SetBounds(20, 20, Width, Height);
                        }
                        // Mono's preview uses the controller the print dialog left on the document and
                        // leaves its own there: it starts from the printer's standard one and gives it back.
                        printDocument.PrintController = new StandardPrintController();
                        printPreview.ShowDialog();
                        printDocument.PrintController = new StandardPrintController();
                        break;
                    case "File.PrintSetup":
                        PageSetupDialog psd = new PageSetupDialog();
                        // Zero minimum margins match the document's zero margins; OnPrintPage
                        // places the content itself.
                        psd.MinMargins = new Margins(0, 0, 0, 0);
                        psd.AllowMargins = false; //Cho phep chinh Margin hay khong
                        psd.Document = printDocument;
                        psd.ShowDialog();
                        break;
                    case "File.Close":
                        // Close goes through OnClosing, which may ask to save or cancel the close.
                        Close();
                        break;
                    case "Edit.RecordData":
                        // Recording needs at least one instrument in the record settings dialog.
                        if (isInstrumentsOpened)
                        {
                            if (newTable)
                            {
                                if (AskSettingsToRecord())
                                {
                                    // AskSettingsToRecord rebuilt the grid, so any previous time
                                    // column is gone; AddTimeColumn sets timeColumn to 0 when time
                                    // is selected.
                                    timeColumn = -1;
                                    if (recordSettingsForm.IsTimeDataSelected())
                                    {
                                        AddTimeColumn();
                                        existingTimeData = true;
                                    }
                                    else
                                    {
                                        existingTimeData = false;
                                    }

                                    LVDataTable.GetApp().ModifySettings();
                                    // One request is queued; the reading itself is taken by
                                    // ManageRequests on its own thread.
                                    AddAcquisitionRequest();
                                }
                            }
                            else
                            {
                                // When recording by hand, if the target row already holds data in
                                // a column tied to an instrument item, the user is asked once
                                // before it is overwritten. No returns without recording.
                                if (!tsBtnTimerStop.Enabled)
                                {
                                    for (int i = 0; i < columnsInfo.Count; i++)
                                    {
                                        // Convert.ToString turns a null cell into "", so only
                                        // cells holding text count as existing data.
                                        string val = Convert.ToString(dataGridView.Rows[dataGridView.CurrentCell.RowIndex].Cells[i].Value);
                                        if (((LVColumnInfo)columnsInfo[i]).Item != "" && val != "")
                                        {
                                            if (MessageBox.Show(Strings.LKEY_80, "LVDataTableEms", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                            {
                                                // Yes leaves the loop after the first conflict, so
                                                // the user is asked once per recording.
                                                break;
                                            }
                                            else
                                            {
                                                return;
                                            }
                                        }
                                    }
                                }

                                AddAcquisitionRequest();
                            }
                        }
                        else
                        {
                            MessageBox.Show(Strings.LKEY_92, "LVDataTableEms", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        break;
                    case "Edit.Cut":
                        // Cut copies first and then sets each selected cell to "" rather than
                        // null, unlike Delete.Cell.
                        CopyCells();
                        for (int i = 0; i < dataGridView.SelectedCells.Count; i++)
                        {
                            dataGridView.SelectedCells[i].Value = "";
                        }

                        app.ModifyData();
                        break;
                    case "Edit.Copy":
                        CopyCells();
                        break;
                    case "Edit.Paste":
                        // Parses tab- and line-separated text from the clipboard, starting at the
                        // first selected cell. A tab moves one column right. CR returns to the
                        // start column. LF moves one row down and adds a row once the default row
                        // count is passed. Each character typed into a cell rewrites the whole
                        // cell text gathered so far.
                        string clipboardText = (string)Clipboard.GetData(DataFormats.StringFormat);
                        // For example, "1\t2\r\n3\t4" pasted at row 0, column 0 puts 1 and 2 in
                        // row 0 and 3 and 4 in row 1; the \r returns to column 0 and the \n moves
                        // one row down.
                        int currentRow = dataGridView.SelectedCells[0].RowIndex;
                        int currentCol = dataGridView.SelectedCells[0].ColumnIndex;
                        string clipData = "";
                        bool stringDataAdded = false;
                        if (clipboardText != null)
                        {
                            for (int i = 0; i < clipboardText.Length; i++)
                            {
                                if (clipboardText[i] == '\t')
                                {
                                    currentCol++;
                                    clipData = "";
                                    stringDataAdded = false;
                                }
                                else if (clipboardText[i] == '\r')
                                {
                                    currentCol = dataGridView.SelectedCells[0].ColumnIndex;
                                    clipData = "";
                                    stringDataAdded = false;
                                }
                                else if (clipboardText[i] == '\n')
                                {
                                    currentRow++;
                                    // Rows.Count - 1 is the placeholder's index; reaching it
                                    // appends a row and numbers it, for example row index 100 gets
                                    // "101".
                                    if (currentRow >= dataGridView.Rows.Count - 1)
                                    {
                                        dataGridView.Rows.Add();
                                        dataGridView.Rows[currentRow].HeaderCell.Value = ((currentRow + 1)).ToString();
                                    }

                                    clipData = "";
                                    stringDataAdded = false;
                                }
                                else
                                {
                                    clipData += clipboardText[i];
                                    stringDataAdded = true;
                                }

                                if (stringDataAdded)
                                {
                                    dataGridView.Rows[currentRow].Cells[currentCol].Value = clipData;
                                }
                            }
                        }

                        app.ModifyData();
                        break;
                    case "Edit.Insert.Column":
                        int nbrSelectedCells;
                        nbrSelectedCells = dataGridView.SelectedCells.Count;
                        // A new cell as the template: Mono copies the template's value into the new
                        // column's cells.
                        DataGridViewCell templateCell = new DataGridViewTextBoxCell();
                        // The span between the first and last selected cells decides how many
                        // columns are inserted; for example, cells in columns 3 and 5 insert three
                        // columns at 3.
                        int firstCol = dataGridView.SelectedCells[0].ColumnIndex;
                        int lastCol = dataGridView.SelectedCells[nbrSelectedCells - 1].ColumnIndex;
                        int nbrCol = Math.Abs(lastCol - firstCol) + 1;
                        // The inserted columns go to the left of the leftmost selected column, one
                        // column for each selected column. If the time column is at or to the
                        // right of that spot, it shifts right by the same count. For example, time
                        // at 0 with two columns inserted at 0 moves time to 2.
                        int insertStartCol = lastCol > firstCol ? firstCol : lastCol;

                        if (insertStartCol <= timeColumn)
                        {
                            timeColumn += nbrCol;
                        }

                        for (int i = 0; i < nbrCol; i++)
                        {
                            DataGridViewColumn newColumn = new DataGridViewColumn(templateCell);
                            newColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                            dataGridView.Columns.Insert(insertStartCol, newColumn);
                            // An info entry is inserted at the same index, keeping columnsInfo
                            // aligned with the grid.
                            columnsInfo.Insert(insertStartCol, new LVColumnInfo(insertStartCol));

                            string label = "";
                            char colName = 'A';

                            // Le while sert à gérer le cas où on insert une col de plus d'un CT avant la fin de l'alphabet
                            // Ne pas mettre d'autre condition de sortie, car 'colName' pourrait atteindre la valeur 'Z'
                            // lorsqu'il est incrémenté au prochain passage et aurait une valeur cout of ranger
                            while ((string)dataGridView.Columns[insertStartCol].HeaderCell.Value == "")
                            {
                                // Naming search: "A" to "Z" are tried in turn against every
                                // header; past "Z" an "A" is prefixed and the search starts over,
                                // so with all single letters taken the next tries are "AA", "AB"
                                // and so on.
                                bool existingName = false;
                                int j;
                                for (j = 0; j < dataGridView.ColumnCount; j++)
                                {
                                    if ((string)dataGridView.Columns[j].HeaderCell.Value == label + colName)
                                    {
                                        existingName = true;
                                        break;
                                    }
                                }

                                if (!existingName)
                                {
                                    label += colName;
                                    dataGridView.Columns[insertStartCol].HeaderCell.Value = label;
                                    ((LVColumnInfo)columnsInfo[insertStartCol]).Label = label;
                                }

                                else if (colName == 'Z')
                                {
                                    label += 'A';
                                    colName = 'A';
                                }
                                else
                                {
                                    colName++;
                                }
                            }
                        }

                        UpdateStatusBar(dataGridView.CurrentCell.RowIndex, dataGridView.CurrentCell.ColumnIndex);
                        // The file object is rebuilt to include the new empty columns.
                        MakeFile();
                        break;
                    case "Edit.Insert.Row":
                        nbrSelectedCells = dataGridView.SelectedCells.Count;
                        int firstRow = dataGridView.SelectedCells[0].RowIndex;
                        int lastRow = dataGridView.SelectedCells[nbrSelectedCells - 1].RowIndex;
                        int nbrRow = Math.Abs(lastRow - firstRow) + 1;
                        int insertStartRow = lastRow > firstRow ? firstRow : lastRow;
                        // The row count stays at DEFAULT_NBR_ROW. Inserting n rows pushes n rows
                        // off the end, and those rows are removed, with their data.
                        dataGridView.Rows.Insert(insertStartRow, nbrRow);

                        for (int i = 0; i < nbrRow; i++)
                        {
                            // Count - 2 is the last real row above the placeholder. For example,
                            // 100 rows plus the placeholder is 101; inserting 2 gives 103, and
                            // removing at 101 and then at 100 brings it back to 101.
                            dataGridView.Rows.RemoveAt(dataGridView.Rows.Count - 2);
                        }

                        // Headers are renumbered because inserted rows have none and the others
                        // kept their old numbers.
                        NumberRows();
                        UpdateStatusBar(dataGridView.CurrentCell.RowIndex, dataGridView.CurrentCell.ColumnIndex);

                        MakeFile();
                        app.ModifyData();
                        break;
                    case "Edit.Delete.Column":
                        // The last column is never deleted.
                        if (dataGridView.Columns.Count > 1)
                        {
                            // The column range comes from the first and last selected cells, as in
                            // Insert.Column.
                            nbrSelectedCells = dataGridView.SelectedCells.Count;
                            int firstDeleteCol = dataGridView.SelectedCells[0].ColumnIndex;
                            int lastDeleteCol = dataGridView.SelectedCells[nbrSelectedCells - 1].ColumnIndex;
                            int nbrColToDelete = Math.Abs(lastDeleteCol - firstDeleteCol) + 1;
                            int deleteStartCol = lastDeleteCol > firstDeleteCol ? firstDeleteCol : lastDeleteCol;

                            // Keeps timeColumn pointing at the same column. Deleting columns left
                            // of it shifts it left by the number deleted. Deleting the time column
                            // itself sets timeColumn to -1, so no time is stamped afterwards.
                            if (deleteStartCol + nbrColToDelete - 1 < timeColumn)
                            {
                                // For example, with time at 5, deleting columns 1 to 2 moves it to
                                // 3, and deleting 4 to 6 sets it to -1.
                                timeColumn -= nbrColToDelete;
                            }
                            else if (deleteStartCol <= timeColumn && deleteStartCol + nbrColToDelete - 1 >= timeColumn)
                            {
                                timeColumn = -1;
                            }

                            for (int i = 0; i < nbrColToDelete; i++)
                            {
                                // The column's info goes first: removing the grid's column
                                // saves the grid (OnColumnRemoved), one column per info.
                                columnsInfo.RemoveAt(deleteStartCol);
                                dataGridView.Columns.RemoveAt(deleteStartCol);
                            }
                            UpdateStatusBar(dataGridView.CurrentCell.RowIndex, dataGridView.CurrentCell.ColumnIndex);
                            MakeFile();
                            app.ModifySettings();
                            app.ModifyData();
                        }
                        break;
                    case "Edit.Delete.Row":
                        nbrSelectedCells = dataGridView.SelectedCells.Count;
                        int firstDeleteRow = dataGridView.SelectedCells[0].RowIndex;
                        int lastDeleteRow = dataGridView.SelectedCells[nbrSelectedCells - 1].RowIndex;
                        int nbrRowToDelete = Math.Abs(lastDeleteRow - firstDeleteRow) + 1;
                        int deleteStartRow = lastDeleteRow > firstDeleteRow ? firstDeleteRow : lastDeleteRow;
                        // Each deleted row is replaced by a new empty row at the end, so the row
                        // count stays the same.
                        for (int i = 0; i < nbrRowToDelete; i++)
                        {
                            dataGridView.Rows.RemoveAt(deleteStartRow);
                            // Rows.Add puts the new row before the placeholder, at the end of the
                            // real rows.
                            dataGridView.Rows.Add();
                        }

                        NumberRows();
                        UpdateStatusBar(dataGridView.CurrentCell.RowIndex, dataGridView.CurrentCell.ColumnIndex);
                        MakeFile();
                        app.ModifyData();
                        break;
                    case "Edit.Delete.Cell":
                        for (int i = 0; i < dataGridView.SelectedCells.Count; i++)
                        {
                            // Null, unlike the "" that Cut writes, so GetGraphData and
                            // GetGraphSetting treat the cell as empty. This item is hidden and is
                            // reached through its Del shortcut.
                            dataGridView.SelectedCells[i].Value = null;
                        }

                        app.ModifyData();
                        break;
                    // Only the current cell's column is hidden, while Unhide and Set Column Width
                    // act on every column that holds a selected cell.
                    case "Edit.HideColumn":
                        // Hiding a column sets its width to the minimum, 2 px. Unhide restores 75
                        // px only for columns that are exactly at the minimum width.
                        dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex].Width = dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex].MinimumWidth;
                        break;
                    case "Edit.UnhideColumn":
                        for (int i = 0; i < dataGridView.SelectedCells.Count; i++)
                        {
                            DataGridViewCell cell = dataGridView.SelectedCells[i];
                            if (dataGridView.Columns[cell.ColumnIndex].Width == dataGridView.Columns[cell.ColumnIndex].MinimumWidth)
                            {
                                // For example, a column at width 2 goes back to 75, while one at
                                // width 3 is left as it is.
                                dataGridView.Columns[cell.ColumnIndex].Width = 75;
                            }
                        }
                        break;
                    case "Edit.SetColumnWidth":
                        // The dialog opens with the current cell's column width; OK applies the
                        // new width to each column holding a selected cell.
                        columnWidthForm.Init(dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex].Width);
                        columnWidthForm.ShowDialog();
                        if (columnWidthForm.DialogResult == DialogResult.OK)
                        {
                            for (int i = 0; i < dataGridView.SelectedCells.Count; i++)
                            {
                                dataGridView.Columns[dataGridView.SelectedCells[i].ColumnIndex].Width = columnWidthForm.GetWidth();
                            }
                        }
                        break;
                    case "Edit.ClearDataTable":
                        string clearMsg = Strings.LKEY_39;
                        string clearTitle = Strings.LKEY_40;
                        if (MessageBox.Show(clearMsg, clearTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.ServiceNotification) == DialogResult.Yes)
                        {
                            // Clearing stops the timer and resets the time counters, so the next
                            // reading starts counting from 0 again.
                            ProcessCommand("Options.TimerStop");
                            initialTime = 0;
                            lastStartTime = 0;
                            lastStopDelay = 0;
                            // Only the rows are reset: the columns, their info and any time column
                            // remain.
                            InitRows(DEFAULT_NBR_ROW);
                            MakeFile();
                            app.ModifyData();
                        }
                        break;
                    case "Edit.Properties":
                        recordSettingsForm.GetRecordSetting(dataGridView.CurrentCell.ColumnIndex);
                        float unitFactorPrevious = 1;
                        float unitFactorNew = 1;
                        int currentColNumber;
                        // In column header mode the first selected column is edited; otherwise the
                        // current cell's column.
                        if (dataGridView.SelectionMode == DataGridViewSelectionMode.ColumnHeaderSelect)
                        {
                            if (dataGridView.SelectedColumns.Count > 0)
                            {
                                currentColNumber = dataGridView.SelectedColumns[0].Index;
                            }
                            else
                            {
                                currentColNumber = dataGridView.CurrentCell.ColumnIndex;
                            }
                        }
                        else
                        {
                            currentColNumber = dataGridView.CurrentCell.ColumnIndex;
                        }

                        // The unit before the edit is kept so that existing values can be rescaled
                        // by the prefix change.
                        string previousUnit = ((LVColumnInfo)columnsInfo[currentColNumber]).Unit;
                        propertiesForm.Init(((LVColumnInfo)columnsInfo[currentColNumber]).Label, ((LVColumnInfo)columnsInfo[currentColNumber]).Unit, ((LVColumnInfo)columnsInfo[currentColNumber]).Description);
                        propertiesForm.ShowDialog();

                        if (propertiesForm.DialogResult == DialogResult.OK)
                        {
                            ((LVColumnInfo)columnsInfo[currentColNumber]).Label = propertiesForm.GetLabel();
                            ((LVColumnInfo)columnsInfo[currentColNumber]).Unit = propertiesForm.GetUnit();
                            ((LVColumnInfo)columnsInfo[currentColNumber]).Description = propertiesForm.GetDescription();

                            // Màj header text
                            MakeHeaderText(currentColNumber);

                            // Conversion for units
                            if (previousUnit.Length > 0 && ((LVColumnInfo)columnsInfo[currentColNumber]).Unit.Length > 0)
                            {
                                // Only the first character of each unit is read. For example, "mV"
                                // to "V" gives unitFactorPrevious 0.001 and unitFactorNew 0.001,
                                // so 1500 becomes 1.5; "V" to "mV" gives 1 × 1000, so 1.5 becomes
                                // 1500.
                                switch (previousUnit[0])
                                {
                                    case 'n':
                                        unitFactorPrevious = 0.000000001f; // n = nano   = 10^-9
                                        break;
                                    case 'u':
                                        unitFactorPrevious = 0.000001f;    // u = micro = 10^-6
                                        break;
                                    case 'm':
                                        unitFactorPrevious = 0.001f;       // m = mili  = 10^-3
                                        break;
                                    case 'k':
                                        unitFactorPrevious = 1000f;        // k = kilo  = 10^3
                                        break;
                                    case 'M':
                                        unitFactorPrevious = 1000000f;     // M = mega  = 10^6
                                        break;
                                    default:
                                        unitFactorPrevious = 1f;
                                        break;
                                }

                                // unitFactorNew is the old factor divided by the new one; for
                                // example, "kV" to "mV" gives 1000 × 1000 = 1,000,000, so 2
                                // becomes 2,000,000.
                                switch (((LVColumnInfo)columnsInfo[currentColNumber]).Unit[0])
                                {
                                    case 'n':
                                        unitFactorNew = 1000000000 * unitFactorPrevious; // n = nano   = 10^-9
                                        break;
                                    case 'u':
                                        unitFactorNew = 1000000 * unitFactorPrevious;    // u = micro = 10^-6
                                        break;
                                    case 'm':
                                        unitFactorNew = 1000 * unitFactorPrevious;       // m = mili  = 10^-3
                                        break;
                                    case 'k':
                                        unitFactorNew = 0.001f * unitFactorPrevious;         // k = kilo  = 10^3
                                        break;
                                    case 'M':
                                        unitFactorNew = 0.000001f * unitFactorPrevious;      // M = mega  = 10^6
                                        break;
                                    default:
                                        unitFactorNew = 1 * unitFactorPrevious;
                                        break;
                                }

                                // All rows are visited, the placeholder too; null and "" cells are
                                // skipped.
                                for (int i = 0, n = dataGridView.Rows.Count; i < n; i++)
                                {
                                    if (dataGridView.Rows[i].Cells[currentColNumber].Value != null && dataGridView.Rows[i].Cells[currentColNumber].Value.ToString() != "")
                                    {
                                        // Cell values are parsed with en-US rules, so the decimal
                                        // separator is always a dot whatever the user's culture.
                                        // Text that is not a number throws, and the command's
                                        // catch shows the message.
                                        dataGridView.Rows[i].Cells[currentColNumber].Value = Convert.ToSingle(dataGridView.Rows[i].Cells[currentColNumber].Value, new System.Globalization.CultureInfo("en-US")) * unitFactorNew;
                                    }
                                }
                            }

                            app.ModifySettings();
                            app.ModifyData();
                        }
                        break;

                    case "View.Toolbar":
                        lvToolStrip.Visible = !lvToolStrip.Visible;
                        viewMenuToolbar.Checked = lvToolStrip.Visible;
                        break;

                    case "View.StatusBar":
                        statusBar.Visible = !statusBar.Visible;
                        viewMenuStatusBar.Checked = statusBar.Visible;
                        break;
                    case "View.Graph":
                        app.OpenGraph();
                        break;
                    case "Options.TimerSettings":
                        // The dialog's values are kept so they can be put back if the user
                        // declines to clear the table.
                        LVTimerForm.TimeUnitsEnum tu = timerSetting.TimeUnits;
                        string num = timerSetting.Number;
                        string interv = timerSetting.Interval;
                        bool stopTime = timerSetting.StopTime;

                        timerSetting.ShowDialog();

                        // If time data already exists, changing timer settings clears the table
                        // after confirmation, because older timestamps would not match the new
                        // units. If the user declines, the dialog values taken before it opened
                        // are put back.
                        if (timerSetting.DialogResult == DialogResult.OK)
                        {
                            if (existingTimeData)
                            {
                                string timerMsg = Strings.LKEY_89;
                                string timerTitle = Strings.LKEY_72;
                                if (MessageBox.Show(timerMsg, timerTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                {
                                    // The table is cleared first; then the time column takes the
                                    // new units and the clock starts again from 0.
                                    InitRows(DEFAULT_NBR_ROW);
                                    MakeFile();
                                    app.ModifyData();
                                    dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];
                                    ((LVColumnInfo)columnsInfo[timeColumn]).Unit = timerSetting.Units;
                                    currentTimeUnits = timerSetting.TimeUnits;
                                    MakeHeaderText(timeColumn);
                                    initialTime = 0;
                                    lastStartTime = 0;
                                    lastStopDelay = 0;
                                    recordNumber = Convert.ToInt32(timerSetting.Number);
                                    SetTimerInterval();
                                }
                                else
                                {
                                    timerSetting.TimeUnits = tu;
                                    timerSetting.Number = num;
                                    timerSetting.Interval = interv;
                                    timerSetting.StopTime = stopTime;
                                }
                            }
                            else
                            {
                                // Without time data only the count and interval change;
                                // currentTimeUnits is left as it is until a time column is
                                // created.
                                recordNumber = Convert.ToInt32(timerSetting.Number);
                                SetTimerInterval();
                            }
                        }
                        break;
                    case "Options.RecordSettings":
                        if (isInstrumentsOpened)
                        {
                            // The dialog is shown for any table; the confirmation below is only
                            // for a table already in use.
                            recordSettingsForm.ShowDialog();
                            if (recordSettingsForm.DialogResult == DialogResult.OK)
                            {
                                DialogResult confirmation = DialogResult.Yes;
                                // Changing settings on a table that is in use rebuilds the grid
                                // and loses the data, so it asks for confirmation. A new table is
                                // changed without asking.
                                if (!newTable)
                                {
                                    string string1 = Strings.LKEY_41;
                                    string title1 = Strings.LKEY_40;
                                    confirmation = MessageBox.Show(string1, title1, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.ServiceNotification);
                                }
                                if (confirmation == DialogResult.Yes)
                                {
                                    ProcessCommand("Options.TimerStop");
                                    initialTime = 0;
                                    lastStartTime = 0;
                                    lastStopDelay = 0;
                                    // Sized as in AskSettingsToRecord: the default 25 columns, or
                                    // one per enabled setting when that is more.
                                    if (GetNumberSettingsToRecord() <= DEFAULT_NBR_COL)
                                    {
                                        InitGrid(DEFAULT_NBR_ROW, DEFAULT_NBR_COL);
                                        ((LVDataTableFile)fileMgr.CurrentFile).NbrCol = DEFAULT_NBR_COL;
                                    }
                                    else
                                    {
                                        InitGrid(DEFAULT_NBR_ROW, GetNumberSettingsToRecord());
                                        ((LVDataTableFile)fileMgr.CurrentFile).NbrCol = GetNumberSettingsToRecord();
                                    }

                                    ChangeRecordSettings();
                                    // The rebuilt grid has no time column yet.
                                    timeColumn = -1;
                                    if (recordSettingsForm.IsTimeDataSelected())
                                    {
                                        AddTimeColumn();
                                        existingTimeData = true;
                                    }
                                    else
                                    {
                                        existingTimeData = false;
                                    }

                                    app.ModifySettings();
                                    app.ModifyData();
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(Strings.LKEY_92, "LVDataTableEms", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        break;
                    case "Options.TimerStart":
                        if (isInstrumentsOpened)
                        {
                            // Starting the timer on a new table asks for record settings first. A
                            // Cancel still lets the timer start.
                            if (newTable)
                            {
                                if (AskSettingsToRecord())
                                {
                                    timeColumn = -1;
                                    if (recordSettingsForm.IsTimeDataSelected())
                                    {
                                        AddTimeColumn();
                                        existingTimeData = true;
                                    }
                                    else
                                    {
                                        existingTimeData = false;
                                    }

                                    LVDataTable.GetApp().ModifySettings();
                                }
                            }
                            // With StopTime on, the start moment is recorded so
                            // GetTotalTimeSinceFirstRecording measures from this start and not
                            // from the first ever reading.
                            if (timerSetting.StopTime)
                                lastStartTime = DateTime.Now.Ticks;
                            // A first request is queued at once, so a reading is taken at Start
                            // and then at each interval; this one is not counted in recordNumber,
                            // which only the ticks decrement.
                            AddTimedRecord();
                            // The handler is attached on every Start and detached on every Stop,
                            // so Start and Stop must stay paired. Two Starts without a Stop would
                            // attach the callback twice and double the readings per tick.
                            timer.Elapsed += new ElapsedEventHandler(AddTimedRecord);
                            timer.Start();
                            // The buttons and menu items now show the timer as running;
                            // AddAcquisitionRequest reads tsBtnTimerStop.Enabled as that state.
                            tsBtnTimerStart.Enabled = false;
                            tsBtnTimerStop.Enabled = true;
                            // Timer settings are disabled while the timer runs, so the interval
                            // and units cannot change during a run.
                            tsBtnTimerSettings.Enabled = false;

                            optionsMenuTimerStart.Enabled = false;
                            optionsMenuTimerStop.Enabled = true;
                            optionsMenuTimerSettings.Enabled = false;

                            // Clicking on the grid is turned off while the timer runs and turned
                            // back on at Stop.
                            dataGridView.IsClickable = false;
                        }
                        else
                        {
                            MessageBox.Show(Strings.LKEY_93, "LVDataTableEms", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        break;
                    case "Options.TimerStop":
                        timer.Stop();
                        // Removing a new delegate instance works because delegates compare equal
                        // by target and method, so this detaches the handler added at Start.
                        timer.Elapsed -= new ElapsedEventHandler(AddTimedRecord);
                        tsBtnTimerStart.Enabled = true;
                        tsBtnTimerStop.Enabled = false;
                        tsBtnTimerSettings.Enabled = true;
                        optionsMenuTimerStart.Enabled = true;
                        optionsMenuTimerStop.Enabled = false;
                        optionsMenuTimerSettings.Enabled = true;
                        // Restores the countdown to the configured number of readings, so the next
                        // Start runs the full count again.
                        recordNumber = Convert.ToInt32(timerSetting.Number);
                        dataGridView.IsClickable = true;

                        // Saves the elapsed total at the moment of stopping. The next Start
                        // continues from this value when StopTime is on.
                        if (timerSetting.StopTime)
                            lastStopDelay = GetTotalTimeSinceFirstRecording();

                        break;

                    case "Help.Contents":
                        // The help file name is derived from the help namespace and the current UI
                        // culture name.
                        System.Windows.Forms.Help.ShowHelp(this, LVLanguage.GetHelpFileName(mHelpProvider.HelpNamespace, Thread.CurrentThread.CurrentUICulture.Name));
                        break;
                    default:
                        // Unknown ids are only traced.
                        Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
                        break;
                }
            }
            catch (Exception e)
            {
                // The error text goes to a message box titled with resource LKEY_40, and the
                // command ends where it failed.
                MessageBox.Show(e.Message, Strings.LKEY_40);
            }
        }

        /// <summary>
        /// Copies the bounding rectangle of the selection, not just the selected cells. Cells are
        /// separated by tabs and rows by CRLF, which is the layout Paste reads. Empty cells are
        /// written as a single space so columns stay aligned.
        /// </summary>
        private void CopyCells()
        {
            string copyData = "";

            // The bounds start at the first selected cell and are widened to cover every selected
            // cell.
            int firstRow = dataGridView.SelectedCells[0].RowIndex;
            int lastRow = dataGridView.SelectedCells[0].RowIndex;
            int firstCol = dataGridView.SelectedCells[0].ColumnIndex;
            int lastCol = dataGridView.SelectedCells[0].ColumnIndex;

            for (int i = 0; i < dataGridView.SelectedCells.Count; i++)
            {
                if (dataGridView.SelectedCells[i].RowIndex < firstRow)
                {
                    firstRow = dataGridView.SelectedCells[i].RowIndex;
                }
                if (dataGridView.SelectedCells[i].RowIndex > lastRow)
                {
                    lastRow = dataGridView.SelectedCells[i].RowIndex;
                }
                if (dataGridView.SelectedCells[i].ColumnIndex < firstCol)
                {
                    firstCol = dataGridView.SelectedCells[i].ColumnIndex;
                }
                if (dataGridView.SelectedCells[i].ColumnIndex > lastCol)
                {
                    lastCol = dataGridView.SelectedCells[i].ColumnIndex;
                }
            }

            // For example, selected cells at row 1, column 0 and row 2, column 2 copy rows 1 to 2
            // and columns 0 to 2, six cells including the four not selected, as "a\tb\tc\r\nd\t
            // \tf" when row 2, column 1 is empty.
            for (int i = firstRow; i <= lastRow; i++)
            {
                for (int j = firstCol; j <= lastCol; j++)
                {
                    if (dataGridView.Rows[i].Cells[j].Value != null)
                    {
                        copyData += dataGridView.Rows[i].Cells[j].Value.ToString();
                    }
                    else
                    {
                        copyData += " ";
                    }

                    if (j != lastCol)
                    {
                        copyData += "\t";
                    }
                }

                if (i != lastRow)
                {
                    copyData += "\r\n";
                }
            }

            // The text goes on the clipboard in plain string format, which Paste reads back.
            Clipboard.SetData(DataFormats.StringFormat, copyData);
        }

        private void OnBeginPrint(object sender, PrintEventArgs e)
        {
            // Arms the page handler; OnPrintPage clears printMethods after the last page, so each
            // job has to start here. DoEvents lets pending window messages run before the first
            // page.
            printMethods = new PrintInvoker(PrintTable);
            Application.DoEvents();
        }

        /// <summary>
        /// Prints one page: the logo at the top right, the file name centred below it, and then the
        /// table clipped to the remaining area. printMethods stays set while the table has more
        /// pages. It is cleared after the last page, which ends the job.
        /// </summary>
        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            // The current file's name is printed as the page title.
            string header = fileMgr.CurrentFile.Name;
            StringFormat format = new StringFormat();
            RectangleF textRect;
            Font headerFont = new Font("Arial", 12, FontStyle.Bold);
            SolidBrush brush = new SolidBrush(Color.Black);
            // PrinterBounds supplies the printer's hard margins, which shift the printable area.
            PrinterBounds printerBounds = new PrinterBounds(e);

            // When the visible clip is larger than the page, the margin bounds are used as they
            // are. Otherwise the area is taken from the printable clip and reduced by the hard
            // margins. Mono's printer graphics has an empty visible clip: the margin bounds are used.
            if (e.Graphics.VisibleClipBounds.IsEmpty || (e.Graphics.VisibleClipBounds.Width > e.PageBounds.Width) || (e.Graphics.VisibleClipBounds.Height > e.PageBounds.Height))
            {
                textRect = new RectangleF(
                    e.MarginBounds.Left + printerBounds.HardMarginLeft,
                    e.MarginBounds.Top + printerBounds.HardMarginTop,
                    e.MarginBounds.Width,
                    e.MarginBounds.Height);
            }
            else
            {
                textRect = new RectangleF(
                    e.MarginBounds.Left + printerBounds.HardMarginLeft,
                    e.MarginBounds.Top + printerBounds.HardMarginTop,
                    (float)(e.Graphics.VisibleClipBounds.Width - 2 * printerBounds.HardMarginLeft),
                    (float)(e.Graphics.VisibleClipBounds.Height - printerBounds.HardMarginTop));
            }

            // Logo Zallevia
            Image logo = RaltaLia.Windows.GuiComponents.Properties.Resources.zalleviaLogo;
            float logoRatio = (float)logo.Width / logo.Height;
            float logoWidth = 150;
            // The logo keeps its aspect ratio at a width of 150. For example, a 300×100 image is
            // drawn 150×50.
            float logoHeight = logoWidth / logoRatio;
            float calculatedTop = 25;
            // The logo goes 200 units left of the right margin and 25 from the top; calculatedTop
            // then moves below it for the title.
            e.Graphics.DrawImage(logo, (float)(e.MarginBounds.Right - 200), calculatedTop, logoWidth, logoHeight);
            calculatedTop += logoHeight;

            SizeF headerSize = e.Graphics.MeasureString(header, headerFont);
            if (header.Length > 0)
            {
                e.Graphics.DrawString(header, headerFont, brush, textRect.Left + (textRect.Width - headerSize.Width) / 2, calculatedTop);
            }

            // The title's height is added even for an empty name, so the table starts at the same
            // place either way.
            calculatedTop += headerSize.Height;

            float calculatedHeight = (textRect.Height - calculatedTop);
            // The table's width is textRect's width less its left offset.
            float calculatedWidth = textRect.Width - textRect.Left;

            System.Drawing.Drawing2D.GraphicsContainer contain = e.Graphics.BeginContainer();
            // The clip keeps the table drawing below the title and inside the area computed above.
            e.Graphics.Clip = new Region(new RectangleF(
                (int)textRect.Left,
                (int)calculatedTop,
                (int)calculatedWidth,
                (int)calculatedHeight)
                );

            // printMethods is null when no job was armed by OnBeginPrint or after the last page;
            // then only the logo and title are drawn.
            if (printMethods != null)
            {
                // The table is drawn on the UI thread through Invoke, because PrintTable changes
                // the grid itself.
                this.Invoke(printMethods, new object[] { e });
                if (!(e.HasMorePages))
                {
                    printMethods = null;
                }

                if (printMethods != null)
                {
                    e.HasMorePages = true;
                }
            }

            // The transform, container and clip set for the table are undone before the next page.
            e.Graphics.ResetTransform();
            e.Graphics.EndContainer(contain);
            e.Graphics.ResetClip();
        }

        /// <summary>
        /// Draws the grid for printing. It temporarily inserts a row-number column at 0 and fills
        /// it with 1..last used row. It hides the empty columns, switches to a 12-point font for
        /// the drawing, and then restores all of these. silent keeps these temporary edits from
        /// marking the data as modified. The columns are inserted and removed from a one-cell
        /// selection at 0,0, so column counts match.
        /// </summary>
        private void PrintTable(PrintPageEventArgs e)
        {
            int lastUsedRow = 0;
            // silent stays true until the end, across all the grid changes below.
            silent = true;

            dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];

            int nbrSelectedCells = dataGridView.SelectedCells.Count;
            DataGridViewCell templateCell = new DataGridViewTextBoxCell();
            int firstCol = dataGridView.SelectedCells[0].ColumnIndex;
            int lastCol = dataGridView.SelectedCells[nbrSelectedCells - 1].ColumnIndex;
            int nbrCol = Math.Abs(lastCol - firstCol) + 1;
            int insertStartCol = lastCol > firstCol ? firstCol : lastCol;

            for (int i = 0; i < nbrCol; i++)
            {
                DataGridViewColumn newColumn = new DataGridViewColumn(templateCell);
                newColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                dataGridView.Columns.Insert(insertStartCol, newColumn);
                columnsInfo.Insert(insertStartCol, new LVColumnInfo(insertStartCol));

                // The temporary column is headed with the resource text LKEY_91.
                string store = Strings.LKEY_91;

                dataGridView.Columns[insertStartCol].HeaderText = store;
            }

            UpdateStatusBar(dataGridView.CurrentCell.RowIndex, dataGridView.CurrentCell.ColumnIndex);

            e.Graphics.ResetTransform();
            // Drawing starts one unit inside the clip set by OnPrintPage.
            e.Graphics.TranslateTransform(e.Graphics.ClipBounds.Left + 1, e.Graphics.ClipBounds.Top + 1);
            dataGridViewPrint.MinimumColumnWidth = 50;
            Font font = dataGridView.Font;
            // The old font is kept in font and restored after drawing.
            dataGridView.Font = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Point);
            // Goes from right to left and skips column 0 (the row numbers). Any column with at
            // least one non-null cell stays visible, and the lowest used row over all columns is
            // remembered.
            for (int i = dataGridView.Columns.Count - 1; i >= 1; i--)
            {
                bool hasData = false;

                for (int j = 0; j < dataGridView.Rows.Count; j++)
                {
                    // A "" cell is not null, so a cut cell keeps its column visible and extends
                    // lastUsedRow.
                    if (dataGridView.Rows[j].Cells[i].Value != null)
                    {
                        hasData = true;
                        if (j > lastUsedRow)
                        {
                            lastUsedRow = j;
                        }
                    }
                }
                if (i == 1)
                {
                    dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];
                }
                dataGridView.Columns[i].Visible = hasData;
            }

            // For example, data down to index 9 numbers rows 1 to 10; the rows below keep an empty
            // number cell.
            for (int i = 0; i <= lastUsedRow; i++)
            {
                dataGridView.Rows[i].Cells[0].Value = (i + 1).ToString();
            }

            // The helper reports whether more pages remain, which OnPrintPage reads to continue or
            // end the job.
            e.HasMorePages = dataGridViewPrint.DrawDataGridView(e.Graphics);

            dataGridView.Font = font;

            // All columns are shown again, including the empty ones hidden above.
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                dataGridView.Columns[i].Visible = true;
            }

            dataGridView.CurrentCell = dataGridView.FirstDisplayedCell;
            // Mono gives no first displayed cell here, and does not select the current cell again:
            // the removal below reads the selection.
            if (dataGridView.CurrentCell == null)
                dataGridView.CurrentCell = dataGridView.Rows[dataGridView.FirstDisplayedScrollingRowIndex].Cells[0];
            dataGridView.CurrentCell.Selected = true;

            nbrSelectedCells = dataGridView.SelectedCells.Count;
            templateCell = dataGridView.Rows[0].Cells[0];
            firstCol = dataGridView.SelectedCells[0].ColumnIndex;
            lastCol = dataGridView.SelectedCells[nbrSelectedCells - 1].ColumnIndex;
            nbrCol = Math.Abs(lastCol - firstCol) + 1;
            insertStartCol = lastCol > firstCol ? firstCol : lastCol;

            for (int i = 0; i < nbrCol; i++)
            {
                // Info and column are removed together, info first, as in Delete.Column.
                columnsInfo.RemoveAt(insertStartCol);
                dataGridView.Columns.RemoveAt(insertStartCol);
                DataGridViewColumn newColumn = new DataGridViewColumn(templateCell);
                newColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }

            UpdateStatusBar(dataGridView.CurrentCell.RowIndex, dataGridView.CurrentCell.ColumnIndex);

            silent = false;
        }

        /// <summary>
        /// Every edit of a real cell is written into the file object. ModifyData is skipped while
        /// printing changes the grid.
        /// </summary>
        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            LVDataTable app = LVDataTable.GetApp();
            // Header changes, with index -1, are ignored; MakeFile itself does nothing while a
            // file is loading.
            if ((fileMgr != null) && (e.ColumnIndex > -1 && e.RowIndex > -1))
            {
                MakeFile();

                if (!silent)
                {
                    app.ModifyData();
                }
            }
        }

        private void UpdateTitleText()
        {
            if ((fileMgr != null) && (fileMgr.CurrentFile != null))
            {
                Type sstr = typeof(Strings);
                // The window text is built from resource LKEY_56 followed by " - " and the file
                // name, set through LVThreadSafe.
                string fileName = " - " + fileMgr.CurrentFile.Name;
                LVThreadSafe.SetPropertyFromResKey(this, sstr, new string[] { "LKEY_56" }, new string[] { "", fileName }, "Text", null);
            }
        }

        //Add records
        private void AddTimedRecord(Object source, ElapsedEventArgs e)
        {
            // Same queueing as the manual path: true asks for a time stamp, which ManageRequests
            // writes only when a time column exists.
            lock (requests)
            {
                requests.Add(true);
                waitRequests.Set();
            }

            // The timer calls this on a pool thread: the count is taken down atomically and the
            // stop, which changes the controls, runs on the window's thread.
            if (Interlocked.Decrement(ref recordNumber) == 0)
            {
                // For example, with Number 10 the tenth tick decrements the count to 0 and posts
                // the stop.
                BeginInvoke(new MethodInvoker(delegate { ProcessCommand("Options.TimerStop"); }));
            }
        }

        //Add records
        private void AddTimedRecord()
        {
            // Used by Start for the immediate first reading; it leaves recordNumber unchanged.
            lock (requests)
            {
                requests.Add(true);
                waitRequests.Set();
            }
        }

        /// <summary>
        /// Returns the time to write in the time column, in the current time units, rounded to a
        /// whole number. The first call (initialTime == 0) starts the clock and returns 0. DateTime
        /// ticks are 100 ns, so one second is 10,000,000 ticks, one minute 600,000,000 and one hour
        /// 36,000,000,000. For example, 90 s after the first reading in Min units gives 900,000,000
        /// / 600,000,000 = 1.5, which Convert.ToUInt32 rounds to 2.
        /// </summary>
        private uint GetTotalTimeSinceFirstRecording()
        {
            uint totalTime = 0;

            long currentTime;

            if (initialTime != 0)
            {
                currentTime = System.DateTime.Now.Ticks;
            }
            else
            {
                // The first call also resets lastStartTime and lastStopDelay, so both formulas
                // below give 0.
                initialTime = System.DateTime.Now.Ticks;
                lastStartTime = initialTime;
                lastStopDelay = 0;
                currentTime = initialTime;
            }

            float unitConversion;

            // Any unit other than Min and Hr counts in seconds.
            switch (currentTimeUnits)
            {
                case LVTimerForm.TimeUnitsEnum.Sec:
                    unitConversion = 10000000f;
                    break;
                case LVTimerForm.TimeUnitsEnum.Min:
                    unitConversion = 600000000f;
                    break;
                case LVTimerForm.TimeUnitsEnum.Hr:
                    unitConversion = 36000000000f;
                    break;
                default:
                    unitConversion = 10000000f;
                    break;
            }

            // With StopTime on, time restarts from the last Start and adds the elapsed total saved
            // at the last Stop, so paused periods are left out. Example: stopped at 30 s,
            // restarted, read 10 s later gives 10 + 30 = 40. Without StopTime the count runs from
            // the very first reading, pauses included.
            if (timerSetting.StopTime)
                totalTime = Convert.ToUInt32((currentTime - lastStartTime) / unitConversion + lastStopDelay);
            else
                totalTime = Convert.ToUInt32((currentTime - initialTime) / unitConversion);

            // The value was rounded by Convert.ToUInt32, which takes halves to the even number:
            // 2.5 becomes 2 and 3.5 becomes 4.
            return totalTime;
        }

        /// <summary>
        /// The timer interval is in milliseconds. For example, Interval "5" in Min gives 5 * 60000
        /// = 300000 ms. int.Parse throws on text that is not an integer, and any other unit leaves
        /// the previous interval unchanged.
        /// </summary>
        private void SetTimerInterval()
        {
            if (timerSetting.TimeUnits == LVTimerForm.TimeUnitsEnum.Sec)
            {
                // For example, "2" in seconds gives 2000 ms, and "1" in hours gives 3,600,000 ms.
                timer.Interval = int.Parse(timerSetting.Interval) * 1000;
            }
            else if (timerSetting.TimeUnits == LVTimerForm.TimeUnitsEnum.Min)
            {
                timer.Interval = int.Parse(timerSetting.Interval) * 60000;
            }
            else if (timerSetting.TimeUnits == LVTimerForm.TimeUnitsEnum.Hr)
            {
                timer.Interval = int.Parse(timerSetting.Interval) * 3600000;
            }
        }

        /// <summary>
        /// Inserts a column at position 0 for time and labels it with the timer units. The cursor
        /// is put on cell 0,0 first so the selection covers exactly one cell and exactly one column
        /// is inserted. Inserting at 0 shifts every other column to the right, so timeColumn is 0
        /// afterwards.
        /// </summary>
        private void AddTimeColumn()
        {
            // The row is remembered because the cursor is moved to 0,0 below.
            int originalRow = dataGridView.CurrentCell.RowIndex;
            timeColumn = 0; //and not very safe
            dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];

            int nbrSelectedCells = dataGridView.SelectedCells.Count;
            DataGridViewCell templateCell = new DataGridViewTextBoxCell();
            int firstCol = dataGridView.SelectedCells[0].ColumnIndex;
            int lastCol = dataGridView.SelectedCells[nbrSelectedCells - 1].ColumnIndex;
            int nbrCol = Math.Abs(lastCol - firstCol) + 1;
            int insertStartCol = lastCol > firstCol ? firstCol : lastCol;

            for (int i = 0; i < nbrCol; i++)
            {
                DataGridViewColumn newColumn = new DataGridViewColumn(templateCell);
                newColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                dataGridView.Columns.Insert(insertStartCol, newColumn);
                columnsInfo.Insert(insertStartCol, new LVColumnInfo(insertStartCol));
            }

            UpdateStatusBar(dataGridView.CurrentCell.RowIndex, dataGridView.CurrentCell.ColumnIndex);
            // The file is rebuilt with the new column before it is labelled; MakeHeaderText then
            // stores its info.
            MakeFile();

            ((LVColumnInfo)columnsInfo[0]).Label = Strings.LKEY_85;
            ((LVColumnInfo)columnsInfo[0]).Unit = timerSetting.Units;
            // The units used for stamps are fixed here, when the column is created, from the timer
            // dialog.
            currentTimeUnits = timerSetting.TimeUnits;

            MakeHeaderText(0);

            // Puts the cursor back on the row it was on before, in the first column.
            dataGridView.CurrentCell = dataGridView.Rows[originalRow].Cells[0];
        }

        //Ajoute des données dans la data Table
        private void ManageRequests()
        {
            // The shared settings object is looked up once and used for every request.
            LVCommonSettings commonSettings = LVDataTable.GetApp().Module.Settings;
            while (true)
            {
                // Blocks until a request is queued.
                waitRequests.WaitOne();
                // waitDataAdded starts signalled, so the first request goes through at once. After
                // that, each request is held back until DataAdded has moved the cursor to the next
                // row.
                waitDataAdded.WaitOne();
                // The lock is held while the request is served, so the UI and timer threads wait
                // to queue until the ask has been made.
                lock (requests)
                {
                    // Only the oldest request is read. A true entry writes the elapsed time into
                    // the time column of the current row before the instrument data for that row
                    // is asked for; it is written on the grid's thread, ahead of the readings that
                    // the request brings in (they are marshalled there after it).
                    if ((bool)requests[0] && timeColumn != -1)
                    {
                        // BeginInvoke posts the stamp to the grid's thread without waiting; the
                        // row and the elapsed time are both read when the stamp runs there.
                        dataGridView.BeginInvoke(new MethodInvoker(delegate { dataGridView.Rows[dataGridView.CurrentCell.RowIndex].Cells[timeColumn].Value = GetTotalTimeSinceFirstRecording().ToString(); }));
                    }

                    lock (commonSettings)
                    {
                        // Setting the record mode and calling ModifyData is what asks the
                        // instruments for a reading. Both are done under a lock on the shared
                        // settings so this thread does not interleave with other writers of the
                        // same setting.
                        commonSettings[0].Value = LVDataTableSettings.RecordMode.AskData;
                        LVDataTable.GetApp().ModifyData();
                    }

                    // The request is dropped only after the ask has been made.
                    requests.RemoveAt(0);
                    // waitRequests is an AutoResetEvent and takes only one signal. If several
                    // requests were queued while this one was served, it is set again so the loop
                    // does not stall with work left in the list.
                    if (requests.Count > 0)
                    {
                        waitRequests.Set();
                    }
                }
            }
        }

        /// <summary>
        /// Notes whether an edit is the first value in an empty column. A new value starts a graph
        /// series; OnCellValidated uses this to refresh the graph settings.
        /// </summary>
        private void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (dataGridView.IsColEmpty(e.ColumnIndex))
            {
                // FormattedValue is the text being committed; "" typed into an empty column does
                // not count.
                if (e.FormattedValue.ToString() != "")
                {
                    insertColumnInGraph = true;
                }
            }
            else
            {
                // Records that the edited column held data before this edit.
                columnEmpty = false;
            }
        }

        private void OnCellValidated(object sender, DataGridViewCellEventArgs e)
        {
            LVDataTableModule module = LVDataTable.GetApp().Module;
            if (insertColumnInGraph == true)
            {
                // The first value in a column adds it to the graph settings, and the return skips
                // the emptiness check for this edit.
                module.AddRecordSettingsToGraph();
                insertColumnInGraph = false;
                return;
            }

            // If editing has emptied a column that held data, the graph settings are refreshed so
            // the series is removed.
            if (dataGridView.IsColEmpty(e.ColumnIndex) && !columnEmpty)
            {
                module.AddRecordSettingsToGraph();
                columnEmpty = true;
            }
        }

        /// <summary>
        /// After a column is removed the file object is rebuilt, so it no longer holds the removed
        /// column.
        /// </summary>
        private void OnColumnRemoved(object sender, DataGridViewColumnEventArgs e)
        {
            LVDataTable app = LVDataTable.GetApp();
            if (fileMgr != null)
            {
                MakeFile();
            }

            // ModifyData runs even when fileMgr is null; unlike OnCellValueChanged, this handler
            // does not check silent.
            app.ModifyData();
        }
    }
}
