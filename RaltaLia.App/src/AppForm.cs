/*
 * Main window base class: it holds a menu strip, three toolbars (file, drawing, instruments), a
 * status strip and a docking panel. Boolean flags and resource-key strings, set through
 * designer-visible properties, decide which menu items and toolbar buttons are shown and enabled.
 * RefreshMenuVisibility applies them from the property setters, from OnLoad and, in the designer,
 * from every layout pass. AssignMenuTexts fills the key-driven items from a ResourceManager,
 * searching assemblies from the runtime type upward. Every menu and toolbar click goes to
 * OnItemClick by Tag string. Translate captures size and toolbar positions before re-localizing
 * and puts them back afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.App
{
    /// <summary>
    /// Application Base Form.
    /// </summary>
    public class AppForm : LocalizableForm
    {
        #region Members

        // Menu support
        bool DrawingMenus;
        /// <summary>
        /// These flags start false, so no gated item shows until a property sets its flag. They are
        /// read by the property getters and by RefreshMenuVisibility, which maps each flag to its
        /// set of menu items and toolbars.
        /// </summary>
        bool fileSystemMenus;
        /// <summary>
        /// Gates the print and print preview items and the separator after them, but not the print
        /// button. That button sits on the file toolbar, so it follows fileSystemMenus through that
        /// toolbar.
        /// </summary>
        bool printMenus;
        /// <summary>
        /// Gates the probe bar item in the View menu and the probe button on the instruments
        /// toolbar. It also counts toward showing the Instruments menu and toolbar, even though its
        /// menu item lives under View.
        /// </summary>
        bool probeBarMenus;
        /// <summary>
        /// This flag and the six after it each pair one Instruments menu item with one instruments
        /// toolbar button. Any of them being true keeps the Instruments parent menu and toolbar
        /// visible.
        /// </summary>
        bool functionGenMenus;
        bool oscilloscopeMenus;
        bool spectrumMenus;
        bool trmsMenus;
        bool logicAnalyzerMenus;
        bool berMenus;
        bool multimeterMenus;
        /// <summary>
        /// Gates only the Admin Options item under Tools. It is not part of the instruments
        /// expression, and the Tools parent stays visible either way because Options is never
        /// gated.
        /// </summary>
        bool adminOptions;

        /// Content
        private string resourceObject = "";
        /// <summary>
        /// Empty by default, so the About item starts hidden and disabled until a key is set and
        /// visibility is refreshed.
        /// </summary>
        private string resKeyAbout = "";
        /// <summary>
        /// The four setting keys drive the four setting items in the View menu one-to-one, both for
        /// visibility and for resource text.
        /// </summary>
        private string resKeySetting1 = "";
        private string resKeySetting2 = "";
        private string resKeySetting3 = "";
        private string resKeySetting4 = "";
        /// <summary>
        /// The four tab keys drive the items under View &gt; Tabs one-to-one. Together they also
        /// decide whether the Tabs parent shows.
        /// </summary>
        private string resKeyTab1 = "";
        private string resKeyTab2 = "";
        private string resKeyTab3 = "";
        private string resKeyTab4 = "";

        // Probe Legend
        System.Drawing.Brush lvBrush;
        System.Drawing.Font lvFont;
        string lvTxt;

        /// <summary>
        /// Panels added here are translated each time Translate runs.
        /// </summary>
        protected List<SettingPanel> settingPanels = new List<SettingPanel>();

        /// <summary>
        /// Stays null until the first Help.About click. After that the same instance is shown again
        /// on every later click.
        /// </summary>
        protected AboutForm aboutForm = null;
        /// <summary>
        /// Stays null until OnLoad runs past its design-mode check, so in the designer no options
        /// form ever exists.
        /// </summary>
        protected OptionsForm optionsForm = null;

        /// <summary>
        /// This becomes true after the first size and position capture. From then on, toolbar
        /// locations are no longer re-read.
        /// </summary>
        private bool sizeAndLocCaptured = false;
        /// <summary>
        /// Read only by Translate. Until the first Translate, the updater item and its separator
        /// keep the visibility they were given in InitializeComponent.
        /// </summary>
        private bool updaterVisible = false;

        /// <summary>
        /// Overwritten on every GetLocAndSizeValues call, so each Translate puts back the client
        /// size from just before that translation.
        /// </summary>
        private Size initClientSize;
        /// <summary>
        /// These three toolbar positions are taken once and then reused by every
        /// ApplyLocAndSizeValues call. For example, if the user drags the drawing toolbar and
        /// Translate then runs, the toolbar jumps back to where it was when first captured.
        /// </summary>
        private Point fileTSLoc;
        private Point drawingTSLoc;
        private Point instrumentsTSLoc;
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AppForm()
        {
            // Creates every control and wires all click and opening handlers to OnItemClick and
            // OnItemOpening. The renderer lines below need menuStrip to exist, so this call must
            // come first.
            InitializeComponent();

            // Apply the custom renderer to make the main menu look flat
            this.menuStrip.RenderMode = ToolStripRenderMode.Professional;
            // The professional render mode is set first, and the custom renderer then replaces the
            // default renderer.
            this.menuStrip.Renderer = new CustomToolStripMenuRenderer();
        }
        #endregion

        /// <summary>
        /// Called when the application connection mode changes. Override in derived forms as needed.
        /// </summary>
        public virtual void OnConnectionModeChanged()
        {
        }

        /// <summary>
        /// Translation Updated
        /// </summary>
        public override void Translate()
        {
            // Size and toolbar positions are captured before the base translation runs, so they
            // can be put back by ApplyLocAndSizeValues at the end of this method.
            GetLocAndSizeValues();
            
            // Base translation runs between the capture and the restore. Whatever client size and
            // visible-toolbar positions it leaves are replaced by ApplyLocAndSizeValues at the
            // end.
            base.Translate();

            // Each registered setting panel is translated along with the form. The list is empty
            // unless derived forms add to it.
            foreach (SettingPanel settingPanel in this.settingPanels)
            {
                // Panels are translated in list order, after the form's own base translation.
                settingPanel.Translate();
            }
            // This runs after base.Translate, so resource texts for the About, tab and setting
            // items replace whatever the base translation gave them. With ResourceObject empty,
            // those items keep their current texts.
            this.AssignMenuTexts();
            // The updater item and its separator follow a flag that only
            // SetUpdaterVisibleInHelpMenu sets. A derived form must call that method before
            // Translate runs for the item to appear.
            this.updaterMenuItem.Visible = updaterVisible;
            // This separator sits directly above the updater item in the Help menu. Hiding both
            // together leaves no stray separator when the updater is off.
            this.helpMenuSeparator2.Visible = updaterVisible;

            // Apply to update the connection Status' visibility
            OnConnectionModeChanged();

            // This must stay last, after the menu texts and visibility have changed, so the
            // restored layout is the final one.
            ApplyLocAndSizeValues();
        }

        /// <summary>
        /// On Close
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Exit the Application after closing the forms
            App.Current.ExitApplication();
            // The application-wide exit is requested before the base closing logic runs.
            base.OnClosing(e);
        }

        /// <summary>
        /// Called when the Form loads. 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // In the designer, loading stops here, so no options form is created and no connection
            // logic runs. Visibility is refreshed through OnLayout instead.
            if (this.DesignMode)
                return;

            // Runs before base.OnLoad, so toolbar positions are taken as InitializeComponent and
            // any derived setup left them. OnLoad itself never restores them; only Translate does.
            GetLocAndSizeValues();

            // Raises the Load event for subscribers before the menus are refreshed and texts
            // assigned below.
            base.OnLoad(e);

            // refresh menu visibility, apply localization
            this.RefreshMenuVisibility();
            // Texts are assigned after visibility is refreshed. Both depend only on the key and
            // flag fields, so their relative order does not change the result.
            this.AssignMenuTexts();

            // Lets derived forms set connection-dependent UI, such as status indicators, once at
            // load time.
            this.OnConnectionModeChanged();

            // Marks the status bar as shown at start. The View.StatusBar handler flips this check
            // mark and shows or hides the strip to match it.
            this.statusBarMenuItem.Checked = true;

            // The options form is created only here. The "Tools.Options" click relies on OnLoad
            // having run before it.
            this.optionsForm = new OptionsForm();
        }

        #region Resource and Resource Key Properties
        /// <summary>
        /// Text of the AppForm.
        /// </summary>
        public override string Text
        {
            // Text passes straight through to the base form; the override adds no behavior.
            get { return base.Text; }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Resource Manager assembly string name.
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Resource Object Name")]
        public string ResourceObject
        {
            // Used as the base name for every ResourceManager that AssignMenuTexts builds, one per
            // assembly it tries.
            get { return this.resourceObject; }
            // This is the base name used to build the ResourceManager for menu texts. An empty
            // value disables translation of the tab, setting and About items.
            set { this.resourceObject = value; }
        }
        
        /// <summary>
        /// Resource key for About menu item
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Res Key for About")]
        public string ResKeyAbout
        {
            // Unlike the flag setters, the key setters call neither RefreshMenuVisibility nor
            // AssignMenuTexts. A new key shows up only on the next refresh (OnLoad, a flag setter
            // or a designer layout pass) and gets its text on the next OnLoad or Translate.
            get { return this.resKeyAbout; }
            // An empty key also hides and disables the About item.
            set { this.resKeyAbout = value; }
        }
        
        /// <summary>
        /// Resource key for setting1 menu item in view menu.
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Res Key for Setting 1")]
        public string ResKeySetting1
        {
            // The settingN keys map to settingNMenuItem in both RefreshMenuVisibility and
            // AssignMenuTexts.
            get { return this.resKeySetting1; }
            // An empty key hides and disables the matching setting menu item.
            set { this.resKeySetting1 = value; }
        }
        /// <summary>
        /// Resource key for setting2 menu item in view menu
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Res Key for Setting 2")]
        public string ResKeySetting2
        {
            // Same rules as ResKeySetting1, applied to the second setting item.
            get { return this.resKeySetting2; }
            set { this.resKeySetting2 = value; }
        }
        /// <summary>
        /// Resource key for setting3 menu item in view menu
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Res Key for Setting 3")]
        public string ResKeySetting3
        {
            // Same rules as ResKeySetting1, applied to the third setting item.
            get { return this.resKeySetting3; }
            set { this.resKeySetting3 = value; }
        }
        /// <summary>
        /// Resource key for setting4
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Res Key for Setting 4")]
        public string ResKeySetting4
        {
            // Same rules as ResKeySetting1, applied to the fourth setting item.
            get { return this.resKeySetting4; }
            set { this.resKeySetting4 = value; }
        }
        /// <summary>
        /// Resource key for Tab1
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Res Key for Tab 1")]
        public string ResKeyTab1
        {
            // The tabN keys map to tabNMenuItem for visibility and text.
            get { return this.resKeyTab1; }
            // An empty key hides and disables the matching tab item, and the Tabs parent is hidden
            // once all four tab keys are empty.
            set { this.resKeyTab1 = value; }
        }
        /// <summary>
        /// Resource key for Tab2
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Res Key for Tab 2")]
        public string ResKeyTab2
        {
            // Same rules as ResKeyTab1, applied to the second tab item.
            get { return this.resKeyTab2; }
            set { this.resKeyTab2 = value; }
        }
        /// <summary>
        /// Resource key for Tab3
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Res Key for Tab 3")]
        public string ResKeyTab3
        {
            // Same rules as ResKeyTab1, applied to the third tab item.
            get { return this.resKeyTab3; }
            set { this.resKeyTab3 = value; }
        }
        /// <summary>
        /// Resource key for Tab4
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Res Key for Tab 4")]
        public string ResKeyTab4
        {
            // Same rules as ResKeyTab1, applied to the fourth tab item.
            get { return this.resKeyTab4; }
            set { this.resKeyTab4 = value; }
        }
        #endregion

        #region MenuToolbar Properties
        /// <summary>
        /// Drawing Menus
        /// </summary> 
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Drawing")]
        public bool MenuDrawing
        {
            // The setter calls RefreshMenuVisibility, which touches designer-created controls. It
            // therefore relies on InitializeComponent having already run, which the base
            // constructor ensures before any derived code sets a flag.
            get { return this.DrawingMenus; }
            // Each flag setter refreshes visibility at once, so toggling a flag at design or run
            // time takes effect without waiting for load.
            set { this.DrawingMenus = value; this.RefreshMenuVisibility(); }
        }

        /// <summary>
        /// File System
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("File System")]
        public bool MenuFile
        {
            // Controls the file toolbar as a whole and the New, Open, Close, Save and Save As
            // items with their separators. Restore and Exit are never gated.
            get { return this.fileSystemMenus; }
            set { this.fileSystemMenus = value; RefreshMenuVisibility(); }
        }

        /// <summary>
        /// Print
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Print")]
        public bool MenuPrint
        {
            // Also hides separator3, which sits between the print items and Restore Settings in
            // the File menu.
            get { return this.printMenus; }
            set { this.printMenus = value; this.RefreshMenuVisibility(); }
        }

        /// <summary>
        /// Probe Bar
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Probe Bar")]
        public bool ProbeBarMenus
        {
            // Unlike the other instrument flags, this one governs an item in the View menu as well
            // as a toolbar button.
            get { return this.probeBarMenus; }
            set { this.probeBarMenus = value; RefreshMenuVisibility(); }
        }

        /// <summary>
        /// FunctionGenerator
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("FunctionGenerator")]
        public bool MenuFunctGen
        {
            // Like every flag setter, this refreshes the whole menu layout, not just the items
            // tied to this flag.
            get { return this.functionGenMenus; }
            set { this.functionGenMenus = value; RefreshMenuVisibility(); }
        }

        /// <summary>
        /// Oscilloscope
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Oscilloscope")]
        public bool MenuScope
        {
            // Controls the oscilloscope item under Instruments and the scope button on the
            // instruments toolbar.
            get { return this.oscilloscopeMenus; }
            set { this.oscilloscopeMenus = value; RefreshMenuVisibility(); }
        }

        /// <summary>
        /// SpectrumAnalyzer
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Spectrum Analyzer")]
        public bool MenuSpectrum
        {
            // Controls the spectrum analyzer item under Instruments and the spectrum button on the
            // instruments toolbar.
            get { return this.spectrumMenus; }
            set { this.spectrumMenus = value; RefreshMenuVisibility(); }
        }

        /// <summary>
        /// True RMS Voltmeter
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("True RMS Voltmeter")]
        public bool MenuTrms
        {
            // Controls the TRMS item under Instruments and the TRMS button on the instruments
            // toolbar.
            get { return this.trmsMenus; }
            set { this.trmsMenus = value; RefreshMenuVisibility(); }
        }

        /// <summary>
        /// LogicAnalyzer
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Logic Analyzer")]
        public bool MenuLogicAnalyzer
        {
            // Controls the logic analyzer item under Instruments and the logic analyzer button on
            // the instruments toolbar.
            get { return this.logicAnalyzerMenus; }
            set { this.logicAnalyzerMenus = value; RefreshMenuVisibility(); }
        }

        /// <summary>
        /// BER
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Bit Error Rate")]
        public bool MenuBer
        {
            // Controls the BER item under Instruments and the BER button on the instruments
            // toolbar.
            get { return this.berMenus; }
            set { this.berMenus = value; RefreshMenuVisibility(); }
        }

        /// <summary>
        /// Multimeter
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Multimeter")]
        public bool MenuMultimeter
        {
            // Controls the multimeter item under Instruments and the multimeter button on the
            // instruments toolbar.
            get { return this.multimeterMenus; }
            set { this.multimeterMenus = value; RefreshMenuVisibility(); }
        }

        /// <summary>
        /// Admin Options
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Menus and Toolbars"),
        System.ComponentModel.DisplayName("Admin Options")]
        public bool MenuAdminOptions
        {
            // Affects only the single Admin Options item. Clicks on it arrive at OnItemClick with
            // tag "Tools.AdminOptions", which the base switch does not handle.
            get { return this.adminOptions; }
            set { this.adminOptions = value; RefreshMenuVisibility(); }
        }
        #endregion
        
        /// <summary>
        /// Entry point used by OnLoad and Translate. The overload that takes a ResourceManager does
        /// the per-item lookups, and this method chooses which assembly supplies them.
        /// </summary>
        protected void AssignMenuTexts()
        {
            // With no resource object name set, translation is skipped entirely and the designer
            // texts stay in place.
            if (this.resourceObject != "")
            {
                // Assign menu text from resource object that contains translations for them
                System.Reflection.Assembly assem = null;
                // Starts with the most-derived type, so a derived application's assembly is
                // searched before the assemblies its base classes come from.
                ResourceManager resMgr = null;
                // Example: form D in assembly X derives from C in X, which derives from AppForm in
                // this assembly. The search tries X for D, then X again for C, then this assembly
                // for AppForm, stopping at the first that does not throw.
                Type t = this.GetType();
                bool textsAssigned = false;
                
                // Starts at the runtime type and walks up BaseType, building a ResourceManager
                // from each type's assembly, until one assembly yields all the texts without
                // throwing. If every assembly throws, the loop ends once t becomes null and the
                // menu texts keep their previous values.
                while (t != null && !textsAssigned)
                {
                    // The search runs by assembly, not by type, so consecutive types from the same
                    // assembly repeat the same lookup.
                    assem = t.Assembly;
                    // Building a ResourceManager does not load anything. A missing resource base
                    // name surfaces only when GetString runs, as a
                    // MissingManifestResourceException thrown inside the overload below.
                    resMgr = new ResourceManager(this.resourceObject, assem);
                
                    if (resMgr != null)
                    {
                        // Setting it to true before the call ends the loop on success. The catch
                        // clears it again so the next base type's assembly is tried.
                        textsAssigned = true;
                        // Any exception type is caught, so a lookup failure of any kind moves the
                        // search to the next base type.
                        try
                        {
                            // Items assigned before a failing lookup keep those texts; a later
                            // assembly that succeeds overwrites all nine.
                            AssignMenuTexts(resMgr);
                        }
                        catch
                        {
                            // Clearing the flag keeps the while loop going with the base type set
                            // on the next line.
                            textsAssigned = false;
                            // When this reaches past Object, t becomes null and the loop ends
                            // without any assembly having succeeded.
                            t = t.BaseType;
                        }
                    }
                    else
                    {
                        textsAssigned = false;
                        t = t.BaseType;
                    }
                }
            }
        }

        /// <summary>
        /// Every key is looked up, even empty ones. RefreshMenuVisibility hides the items whose key
        /// is empty, so their text does not show. Any lookup that throws sends the caller on to the
        /// next assembly.
        /// </summary>
        void AssignMenuTexts(ResourceManager resMgr)
        {
            // The caller passes a ResourceManager straight from its constructor, so this check
            // passes on that path.
            if (resMgr != null)
            {
                // GetString returns null, rather than throwing, when the resources load but lack
                // the key. The item then gets a null text and the caller's search stops at this
                // assembly.
                this.aboutMenuItem.Text = resMgr.GetString(this.resKeyAbout);
                // Tab items are assigned before setting items. A throw on any tab lookup leaves
                // every setting item untouched for this assembly.
                this.tab1MenuItem.Text = resMgr.GetString(this.resKeyTab1);
                this.tab2MenuItem.Text = resMgr.GetString(this.resKeyTab2);
                this.tab3MenuItem.Text = resMgr.GetString(this.resKeyTab3);
                this.tab4MenuItem.Text = resMgr.GetString(this.resKeyTab4);
                // Setting items are looked up last of the nine, so their failure leaves About and
                // all tab texts already written.
                this.setting1MenuItem.Text = resMgr.GetString(this.resKeySetting1);
                this.setting2MenuItem.Text = resMgr.GetString(this.resKeySetting2);
                this.setting3MenuItem.Text = resMgr.GetString(this.resKeySetting3);
                this.setting4MenuItem.Text = resMgr.GetString(this.resKeySetting4);
               }
        }

        #region Menu Helper Methods and Overrides
        /// <summary>
        /// Refresh Menu Visibility
        /// </summary>
        protected void RefreshMenuVisibility()
        {
            // Every pair below assigns the same value to Enabled and to Visible, so this method
            // never leaves an item shown but disabled.
            this.drawingToolStrip.Enabled = this.DrawingMenus;
            this.drawingToolStrip.Visible = this.DrawingMenus;
            this.homeMenuItem.Enabled = this.DrawingMenus;
            this.homeMenuItem.Visible = this.DrawingMenus;
            this.previousViewMenuItem.Enabled = this.DrawingMenus;
            this.previousViewMenuItem.Visible = this.DrawingMenus;
            // The View separators follow the drawing flag along with the items they border.
            // Separator 5, between the setting items and Diagrams, is not gated.
            this.separator4MenuItem.Enabled = this.DrawingMenus;
            this.separator4MenuItem.Visible = this.DrawingMenus;
            this.diagramsMenuItem.Enabled = this.DrawingMenus;
            this.diagramsMenuItem.Visible = this.DrawingMenus;
            this.viewModeMenuItem.Enabled = this.DrawingMenus;
            this.viewModeMenuItem.Visible = this.DrawingMenus;

            // Separator 6 sits just above the View Mode item and is hidden with it.
            this.separator6MenuItem.Enabled = this.DrawingMenus;
            this.separator6MenuItem.Visible = this.DrawingMenus;


            // Hiding the file toolbar also hides the print button on it, even when printMenus is
            // true.
            this.fileToolStrip.Enabled = this.fileSystemMenus;
            this.fileToolStrip.Visible = this.fileSystemMenus;
            this.newMenuItem.Enabled = this.fileSystemMenus;
            this.newMenuItem.Visible = this.fileSystemMenus;
            this.openMenuItem.Enabled = this.fileSystemMenus;
            this.openMenuItem.Visible = this.fileSystemMenus;
            this.closeMenuItem.Enabled = this.fileSystemMenus;
            this.closeMenuItem.Visible = this.fileSystemMenus;
            // Separator 1 sits between Close and Save and follows the file flag, not the print
            // flag.
            this.separator1MenuItem.Enabled = this.fileSystemMenus;
            this.separator1MenuItem.Visible = this.fileSystemMenus;
            this.saveMenuItem.Enabled = this.fileSystemMenus;
            this.saveMenuItem.Visible = this.fileSystemMenus;
            this.saveAsMenuItem.Enabled = this.fileSystemMenus;
            this.saveAsMenuItem.Visible = this.fileSystemMenus;
            // Separator 2 precedes the print items but is tied to the file flag.
            this.separator2MenuItem.Enabled = this.fileSystemMenus;
            this.separator2MenuItem.Visible = this.fileSystemMenus;

            // Only the print items follow this flag; nothing on the toolbars does.
            this.printMenuItem.Enabled = this.printMenus;
            this.printMenuItem.Visible = this.printMenus;
            this.printPreviewMenuItem.Enabled = this.printMenus;
            this.printPreviewMenuItem.Visible = this.printMenus;
            // Separator 3 sits above Restore Settings, which is never gated, so with printing off
            // Restore follows Save As and separator 2 directly.
            this.separator3MenuItem.Enabled = this.printMenus;
            this.separator3MenuItem.Visible = this.printMenus;

            // Tools
            this.adminOptionsMenuItem.Enabled = this.adminOptions;
            this.adminOptionsMenuItem.Visible = this.adminOptions;

            // The user selected instruments
            this.functGenMenuItem.Enabled = this.functionGenMenus;
            // Each instrument has a menu item and a toolbar button carrying the same tag, and both
            // follow the same flag.
            this.functGenMenuItem.Visible = this.functionGenMenus;
            this.functGenButton.Enabled = this.functionGenMenus;
            this.functGenButton.Visible = this.functionGenMenus;

            // The scope button shares tag "Instruments.Scope" with the oscilloscope menu item.
            this.oscilloscopeMenuItem.Enabled = this.oscilloscopeMenus;
            this.oscilloscopeMenuItem.Visible = this.oscilloscopeMenus;
            this.scopeToolButton.Enabled = this.oscilloscopeMenus;
            this.scopeToolButton.Visible = this.oscilloscopeMenus;

            // The spectrum button shares tag "Instruments.Spectrum" with the spectrum analyzer
            // menu item.
            this.spectrumAnalyzerMenuItem.Enabled = this.spectrumMenus;
            this.spectrumAnalyzerMenuItem.Visible = this.spectrumMenus;
            this.spectrumToolButton.Enabled = this.spectrumMenus;
            this.spectrumToolButton.Visible = this.spectrumMenus;

            // The TRMS button shares tag "Instruments.Trms" with the TRMS menu item.
            this.trmsMenuItem.Enabled = this.trmsMenus;
            this.trmsMenuItem.Visible = this.trmsMenus;
            this.trmsToolButton.Enabled = this.trmsMenus;
            this.trmsToolButton.Visible = this.trmsMenus;

            // The logic analyzer button shares tag "Instruments.LogicAnalyzer" with its menu item.
            this.logicAnalyzerMenuItem.Enabled = this.logicAnalyzerMenus;
            this.logicAnalyzerMenuItem.Visible = this.logicAnalyzerMenus;
            this.logicAnalyzerToolButton.Enabled = this.logicAnalyzerMenus;
            this.logicAnalyzerToolButton.Visible = this.logicAnalyzerMenus;

            // The BER button shares tag "Instruments.Ber" with the BER menu item.
            this.berMenuItem.Enabled = this.berMenus;
            this.berMenuItem.Visible = this.berMenus;
            this.berToolButton.Enabled = this.berMenus;
            this.berToolButton.Visible = this.berMenus;

            // The multimeter button shares tag "Instruments.Multimeter" with the multimeter menu
            // item.
            this.multimeterMenuItem.Enabled = this.multimeterMenus;
            this.multimeterMenuItem.Visible = this.multimeterMenus;
            this.multimeterButton.Enabled = this.multimeterMenus;
            this.multimeterButton.Visible = this.multimeterMenus;

            // The probe bar item is in the View menu, while its button is on the instruments
            // toolbar, and both carry tag "View.ProbeBar".
            this.probeBarMenuItem.Enabled = this.probeBarMenus;
            this.probeBarMenuItem.Visible = this.probeBarMenus;
            this.probeButton.Enabled = this.probeBarMenus;
            this.probeButton.Visible = this.probeBarMenus;

            // The Instruments menu and toolbar appear when any of the probe bar, function generator, oscilloscope,
            // spectrum, TRMS, logic analyzer, BER or multimeter flags is set. The same expression
            // is repeated four times, so all four copies must be changed together.
            this.instrumentsMenuItem.Enabled = (this.probeBarMenus || this.functionGenMenus || this.oscilloscopeMenus || this.spectrumMenus || 
                this.trmsMenus || this.logicAnalyzerMenus || this.berMenus || this.multimeterMenus);
            // Example: only probeBarMenus true gives an Instruments menu that shows with every
            // child item hidden, because the probe item lives under View.
            this.instrumentsMenuItem.Visible = (this.probeBarMenus || this.functionGenMenus || this.oscilloscopeMenus || this.spectrumMenus || 
                this.trmsMenus || this.logicAnalyzerMenus || this.berMenus || this.multimeterMenus);
            // The instruments toolbar uses the same expression, so it stays visible whenever the
            // probe button alone is on.
            this.instrumentsToolStrip.Enabled = (this.probeBarMenus || this.functionGenMenus || this.oscilloscopeMenus || this.spectrumMenus || 
                this.trmsMenus || this.logicAnalyzerMenus || this.berMenus || this.multimeterMenus);
            // Hiding the toolbar here also makes ApplyLocAndSizeValues skip restoring its
            // position.
            this.instrumentsToolStrip.Visible = (this.probeBarMenus || this.functionGenMenus || this.oscilloscopeMenus || this.spectrumMenus || 
                this.trmsMenus || this.logicAnalyzerMenus || this.berMenus || this.multimeterMenus);

            // Empty-key tests use plain string comparison, so a null key counts as set.
            this.aboutMenuItem.Enabled = this.resKeyAbout != "";
            this.aboutMenuItem.Visible = this.resKeyAbout != "";

            // The setting items are gated only by their keys, not by any menu flag.
            this.setting1MenuItem.Enabled = this.resKeySetting1 != "";
            this.setting1MenuItem.Visible = this.resKeySetting1 != "";
            this.setting2MenuItem.Enabled = this.resKeySetting2 != "";
            this.setting2MenuItem.Visible = this.resKeySetting2 != "";
            this.setting3MenuItem.Enabled = this.resKeySetting3 != "";
            this.setting3MenuItem.Visible = this.resKeySetting3 != "";
            this.setting4MenuItem.Enabled = this.resKeySetting4 != "";
            this.setting4MenuItem.Visible = this.resKeySetting4 != "";
            // A tab key set on its own is enough to show both its item and the Tabs parent.
            this.tab1MenuItem.Enabled = this.resKeyTab1 != "";
            this.tab1MenuItem.Visible = this.resKeyTab1 != "";
            this.tab2MenuItem.Enabled = this.resKeyTab2 != "";
            this.tab2MenuItem.Visible = this.resKeyTab2 != "";
            this.tab3MenuItem.Enabled = this.resKeyTab3 != "";
            this.tab3MenuItem.Visible = this.resKeyTab3 != "";
            this.tab4MenuItem.Enabled = this.resKeyTab4 != "";
            this.tab4MenuItem.Visible = this.resKeyTab4 != "";
            // The Tabs parent is shown when at least one of the four tab keys is set. With all
            // four empty, the whole submenu disappears.
            this.tabsMenuItem.Enabled = this.resKeyTab1 != "" || this.resKeyTab2 != "" || this.resKeyTab3 != "" || this.resKeyTab4 != "";
            // Example: only ResKeyTab3 set shows Tabs with one child, tab3MenuItem.
            this.tabsMenuItem.Visible = this.resKeyTab1 != "" || this.resKeyTab2 != "" || this.resKeyTab3 != "" || this.resKeyTab4 != "";
        }

        /// <summary>
        /// On Layout Refresh Menu Visibility.
        /// </summary>
        /// <param name="levent"></param>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Only in the designer is visibility refreshed on every layout pass. This lets changes
            // to the flag and key properties in the property grid show up straight away. At run
            // time, OnLoad and the property setters do this work.
            if (this.DesignMode)
                RefreshMenuVisibility();
            // Visibility is refreshed before the base layout runs, so this layout pass already
            // sees the new state.
            base.OnLayout(levent);
        }

        /// <summary>
        /// OnFileMenuItemOpening Event: Handle the File menu item opening. This is a default method to be overridden as needed by applications.
        /// </summary>
        /// <param name="sender">MenuItem</param>
        /// <param name="e">EventArgs</param>
        protected virtual void OnItemOpening(object sender, System.EventArgs e)
        {
            // The tag is read but not used. Derived forms override this method to adjust
            // drop-downs before they open.
            if (sender is ToolStripItem)
            {
                // This reads the Tag of the item whose drop-down is opening, for example "File" or
                // "View".
                string menuItemTag = ((ToolStripItem)sender).Tag as string;
            }
        }

        /// <summary>
        /// OnMenuItemClick UIML menu items. This is the default method to be overridden as needed by applications.
        /// </summary>
        /// <param name="sender">MenuItem</param>
        /// <param name="e">EventArgs</param>
        protected virtual void OnItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only string tags are dispatched. Tags that are not in this switch, such as the file,
            // view and instrument tags, are ignored here and left to overrides in derived forms.
            if (e.ClickedItem.Tag is string)
            {
                // The same tag string can come from a menu item and a toolbar button. For example,
                // "File.Save" arrives from both the Save item and the save button, and both take
                // the same path.
                string tag = (string)e.ClickedItem.Tag;
                // Top-level menu items also raise this handler through menuStrip.ItemClicked with
                // tags such as "File" or "Help". Those fall to the default case.
                switch (tag)
                {
                    // The drop-down is hidden before Close so that no open menu remains while the
                    // form shuts down.
                    case "File.Exit":
                        // Close leads to OnClosing, which calls App.Current.ExitApplication before
                        // the base closing logic.
                        this.fileMenuItem.HideDropDown();
                        Close();
                        break;
                    // The About form is shown modally, so this handler returns only after it is
                    // dismissed.
                    case "Help.About":
                        // The About form is created on first use and then reused for every later
                        // click.
                        if (this.aboutForm == null)
                        {
                            // Created once and kept in the field, so later clicks reuse it.
                            this.aboutForm = new AboutForm();
                        }
                        this.aboutForm.ShowDialog();
                        break;
                    case "Help.Contents":
                        break;
                    // Settings are reset before the instruments restore theirs.
                    case "File.RestoreSettings":
                        // Every Setting in the collection is reset, then the instruments are
                        // asked once to restore theirs.
                        foreach (RaltaLia.Settings.Setting settings in App.Current.Settings)
                        {
                            // Runs for each Setting yielded by App.Current.Settings, in its
                            // enumeration order.
                            settings.ResetAllSettings();
                        }
                        // Called once, after every Setting has been reset.
                        App.Current.InstrumentMngr.RestoreInstrumentsSettings();
                        break;
                    case "Help.HomePage":
                        // The address is fixed here and handed to the App helper to open.
                        App.OpenBrowser("https://www.instruments.example");
                        break;
                    case "Help.Updater":
                        // Passes true to the virtual updater hook, which does nothing unless
                        // overridden.
                        CallSoftwareUpdater(true);
                        break;
                    case "View.StatusBar":
                        // The check mark is flipped first, and its new state decides whether the
                        // strip is shown or hidden.
                        this.statusBarMenuItem.Checked = !this.statusBarMenuItem.Checked;
                        if (this.statusBarMenuItem.Checked)
                        {
                            // Show and Hide act on the strip itself; the status panel that
                            // contains it stays in the form's Controls.
                            this.statusStrip.Show();
                        }
                        else
                        {
                            this.statusStrip.Hide();
                        }
                        // The dock panel is resized to the whole client area after the status
                        // strip is shown or hidden, so it does not keep its old height.
                        this.dockPanel.Size = this.ClientSize;
                        // Sets the dock panel to the full client size, including the strip's area.
                        break;
                    case "Tools.Options":
                        // optionsForm is assigned only in OnLoad, so this path depends on the form
                        // having loaded outside the designer.
                        this.optionsForm.ShowDialog();
                        break;
                    case "Help.Support":
                        // Opens the default mail client with a fixed recipient and no other fields
                        // filled in.
                        App.OpenEmailClient("support@instruments.example", null, null, "", "");
                        break;
                    // Any tag not matched above is ignored here, which leaves instrument, view and
                    // file actions to derived overrides.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Client size is captured on every call. The three toolbar locations are captured only on
        /// the first call, which is OnLoad, because sizeAndLocCaptured stays true afterwards. Later
        /// Translate calls therefore restore the toolbars to their load-time positions.
        /// </summary>
        private void GetLocAndSizeValues()
        {
            // Client size is refreshed on every call, so each Translate restores the size from
            // just before it.
            this.initClientSize = this.ClientSize;
            // The guard makes the toolbar positions a one-time capture.
            if (!sizeAndLocCaptured)
            {
                // Positions are read even for hidden toolbars. ApplyLocAndSizeValues uses them
                // only for toolbars that are visible when it runs.
                this.fileTSLoc = this.fileToolStrip.Location;
                this.drawingTSLoc = this.drawingToolStrip.Location;
                this.instrumentsTSLoc = this.instrumentsToolStrip.Location;
            }
            // Set after the capture, so even the first call leaves the flag true for every later
            // call.
            sizeAndLocCaptured = true;
        }

        /// <summary>
        /// Does nothing until GetLocAndSizeValues has run once. Toolbars that are hidden keep their
        /// current location.
        /// </summary>
        private void ApplyLocAndSizeValues()
        {
            // Prevents restoring default, never-captured values if this runs before any capture.
            if (sizeAndLocCaptured)
            {
                // Setting ClientSize resizes the form to the captured value, which undoes any size
                // change made by the translation.
                this.ClientSize = this.initClientSize;
                // A hidden toolbar keeps its present position, so its stored position is applied
                // only once it is visible again at the end of a Translate.
                if (this.fileToolStrip.Visible)
                    this.fileToolStrip.Location = this.fileTSLoc;
                // The drawing toolbar is restored only when the drawing flag has it visible.
                if (this.drawingToolStrip.Visible)
                    this.drawingToolStrip.Location = this.drawingTSLoc;
                // The instruments toolbar is restored only when at least one instrument flag has
                // it visible.
                if (this.instrumentsToolStrip.Visible)
                    this.instrumentsToolStrip.Location = this.instrumentsTSLoc;
            }
        }

        /// <summary>
        /// On a 64-bit OS this returns the 32-bit Program Files folder. Otherwise it returns the
        /// only Program Files folder there is.
        /// </summary>
        public static string GetProgramFilesX86Dir()
        {
            // Environment.Is64BitOperatingSystem looks at the OS, not the process, so a 32-bit
            // process on a 64-bit OS still gets the x86 folder.
            if (Environment.Is64BitOperatingSystem) return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            // On a 32-bit OS this single folder serves both cases.
            return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        }

        /// <summary>
        /// Called with true from the Help updater item. The base class does nothing here.
        /// </summary>
        protected virtual void CallSoftwareUpdater(bool ForceNotify)
        {
        }

        /// <summary>
        /// Nothing here clears the flag again. The change becomes visible on the next Translate,
        /// not at once.
        /// </summary>
        protected void SetUpdaterVisibleInHelpMenu()
        {
            // Only sets the flag; Translate reads it next time and shows or hides the updater item
            // and separator 2 together.
            updaterVisible = true;
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The About and options forms created on
            // demand are not included in it.
            if (disposing)
            {
                // The container is null unless something assigns it, since InitializeComponent
                // here does not create it.
                if (components != null)
                {
                    // Only components added to this container are disposed here; controls in the
                    // form's Controls are handled by base.Dispose.
                    components.Dispose();
                }
            }
            // Always called, whether or not disposing is true, so the base form runs its own
            // cleanup.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AppForm));
            DockPanelSkin dockPanelSkin2 = new DockPanelSkin();
            AutoHideStripSkin autoHideStripSkin3 = new AutoHideStripSkin();
            DockPanelGradient dockPanelGradient3 = new DockPanelGradient();
            TabGradient tabGradient5 = new TabGradient();
            DockPaneStripSkin dockPaneStripSkin5 = new DockPaneStripSkin();
            DockPaneStripGradient dockPaneStripGradient5 = new DockPaneStripGradient();
            TabGradient tabGradient6 = new TabGradient();
            DockPanelGradient dockPanelGradient4 = new DockPanelGradient();
            TabGradient tabGradient7 = new TabGradient();
            DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient3 = new DockPaneStripToolWindowGradient();
            TabGradient tabGradient8 = new TabGradient();
            TabGradient tabGradient9 = new TabGradient();
            DockPanelGradient dockPanelGradient5 = new DockPanelGradient();
            TabGradient tabGradient10 = new TabGradient();
            TabGradient tabGradient11 = new TabGradient();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.instrumentsToolStrip = new System.Windows.Forms.ToolStrip();
            this.functGenButton = new System.Windows.Forms.ToolStripButton();
            this.probeButton = new System.Windows.Forms.ToolStripButton();
            this.scopeToolButton = new System.Windows.Forms.ToolStripButton();
            this.spectrumToolButton = new System.Windows.Forms.ToolStripButton();
            this.trmsToolButton = new System.Windows.Forms.ToolStripButton();
            this.logicAnalyzerToolButton = new System.Windows.Forms.ToolStripButton();
            this.berToolButton = new System.Windows.Forms.ToolStripButton();
            this.multimeterButton = new System.Windows.Forms.ToolStripButton();
            this.drawingToolStrip = new System.Windows.Forms.ToolStrip();
            this.panToolButton = new System.Windows.Forms.ToolStripButton();
            this.zoomToolButton = new System.Windows.Forms.ToolStripButton();
            this.zoomBoxToolButton = new System.Windows.Forms.ToolStripButton();
            this.homeToolButton = new System.Windows.Forms.ToolStripButton();
            this.previousToolButton = new System.Windows.Forms.ToolStripButton();
            this.fileToolStrip = new System.Windows.Forms.ToolStrip();
            this.newToolButton = new System.Windows.Forms.ToolStripButton();
            this.openToolButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolButton = new System.Windows.Forms.ToolStripButton();
            this.printToolButton = new System.Windows.Forms.ToolStripButton();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1MenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator2MenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator3MenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.restoreMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator7MenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.homeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previousViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator4MenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.statusBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.probeBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setting1MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setting2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setting3MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setting4MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator5MenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.diagramsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tab1MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tab2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tab3MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tab4MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator6MenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.viewModeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.instrumentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.functGenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oscilloscopeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spectrumAnalyzerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trmsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logicAnalyzerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.berMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multimeterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.adminOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentAndIndexMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.homePageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.updaterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zalleviaLogoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.menuToolbarPanel = new System.Windows.Forms.ToolStripPanel();
            this.statusPanel = new System.Windows.Forms.ToolStripPanel();
            this.instrumentsToolStrip.SuspendLayout();
            this.drawingToolStrip.SuspendLayout();
            this.fileToolStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.menuToolbarPanel.SuspendLayout();
            this.statusPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Name = "statusStrip";
            // 
            // BottomToolStripPanel
            // 
            resources.ApplyResources(this.BottomToolStripPanel, "BottomToolStripPanel");
            this.BottomToolStripPanel.Name = "BottomToolStripPanel";
            this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // TopToolStripPanel
            // 
            resources.ApplyResources(this.TopToolStripPanel, "TopToolStripPanel");
            this.TopToolStripPanel.Name = "TopToolStripPanel";
            this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // instrumentsToolStrip
            // 
            resources.ApplyResources(this.instrumentsToolStrip, "instrumentsToolStrip");
            this.instrumentsToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.instrumentsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.functGenButton,
            this.probeButton,
            this.scopeToolButton,
            this.spectrumToolButton,
            this.trmsToolButton,
            this.logicAnalyzerToolButton,
            this.berToolButton,
            this.multimeterButton});
            this.instrumentsToolStrip.Name = "instrumentsToolStrip";
            this.instrumentsToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClick);
            // 
            // functGenButton
            // 
            this.functGenButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.functGenButton.Image = global::RaltaLia.App.Properties.Resources.FunctionGenerator;
            resources.ApplyResources(this.functGenButton, "functGenButton");
            this.functGenButton.Name = "functGenButton";
            this.functGenButton.Tag = "Instruments.FunctionGenerator";
            // 
            // probeButton
            // 
            this.probeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.probeButton.Image = global::RaltaLia.App.Properties.Resources.Probe;
            resources.ApplyResources(this.probeButton, "probeButton");
            this.probeButton.Name = "probeButton";
            this.probeButton.Tag = "View.ProbeBar";
            // 
            // scopeToolButton
            // 
            this.scopeToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.scopeToolButton.Image = global::RaltaLia.App.Properties.Resources.Scope;
            resources.ApplyResources(this.scopeToolButton, "scopeToolButton");
            this.scopeToolButton.Name = "scopeToolButton";
            this.scopeToolButton.Tag = "Instruments.Scope";
            // 
            // spectrumToolButton
            // 
            this.spectrumToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.spectrumToolButton.Image = global::RaltaLia.App.Properties.Resources.Spectrum;
            resources.ApplyResources(this.spectrumToolButton, "spectrumToolButton");
            this.spectrumToolButton.Name = "spectrumToolButton";
            this.spectrumToolButton.Tag = "Instruments.Spectrum";
            // 
            // trmsToolButton
            // 
            this.trmsToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.trmsToolButton.Image = global::RaltaLia.App.Properties.Resources.Trms;
            resources.ApplyResources(this.trmsToolButton, "trmsToolButton");
            this.trmsToolButton.Name = "trmsToolButton";
            this.trmsToolButton.Tag = "Instruments.Trms";
            // 
            // logicAnalyzerToolButton
            // 
            this.logicAnalyzerToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.logicAnalyzerToolButton.Image = global::RaltaLia.App.Properties.Resources.LogicAnalyser;
            resources.ApplyResources(this.logicAnalyzerToolButton, "logicAnalyzerToolButton");
            this.logicAnalyzerToolButton.Name = "logicAnalyzerToolButton";
            this.logicAnalyzerToolButton.Tag = "Instruments.LogicAnalyzer";
            // 
            // berToolButton
            // 
            this.berToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.berToolButton.Image = global::RaltaLia.App.Properties.Resources.Ber;
            resources.ApplyResources(this.berToolButton, "berToolButton");
            this.berToolButton.Name = "berToolButton";
            this.berToolButton.Tag = "Instruments.Ber";
            // 
            // multimeterButton
            // 
            this.multimeterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.multimeterButton.Image = global::RaltaLia.App.Properties.Resources.Multimeter;
            resources.ApplyResources(this.multimeterButton, "multimeterButton");
            this.multimeterButton.Name = "multimeterButton";
            this.multimeterButton.Tag = "Instruments.Multimeter";
            // 
            // drawingToolStrip
            // 
            resources.ApplyResources(this.drawingToolStrip, "drawingToolStrip");
            this.drawingToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.drawingToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.panToolButton,
            this.zoomToolButton,
            this.zoomBoxToolButton,
            this.homeToolButton,
            this.previousToolButton});
            this.drawingToolStrip.Name = "drawingToolStrip";
            this.drawingToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClick);
            // 
            // panToolButton
            // 
            this.panToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.panToolButton.Image = global::RaltaLia.App.Properties.Resources.Pan;
            resources.ApplyResources(this.panToolButton, "panToolButton");
            this.panToolButton.Name = "panToolButton";
            this.panToolButton.Tag = "View.ViewMode.Pan";
            // 
            // zoomToolButton
            // 
            this.zoomToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomToolButton.Image = global::RaltaLia.App.Properties.Resources.Zoom;
            resources.ApplyResources(this.zoomToolButton, "zoomToolButton");
            this.zoomToolButton.Name = "zoomToolButton";
            this.zoomToolButton.Tag = "View.ViewMode.Zoom";
            // 
            // zoomBoxToolButton
            // 
            this.zoomBoxToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomBoxToolButton.Image = global::RaltaLia.App.Properties.Resources.ZoomBox;
            resources.ApplyResources(this.zoomBoxToolButton, "zoomBoxToolButton");
            this.zoomBoxToolButton.Name = "zoomBoxToolButton";
            this.zoomBoxToolButton.Tag = "View.ViewMode.ZoomBox";
            // 
            // homeToolButton
            // 
            this.homeToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.homeToolButton.Image = global::RaltaLia.App.Properties.Resources.Home;
            resources.ApplyResources(this.homeToolButton, "homeToolButton");
            this.homeToolButton.Name = "homeToolButton";
            this.homeToolButton.Tag = "View.Home";
            // 
            // previousToolButton
            // 
            this.previousToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.previousToolButton.Image = global::RaltaLia.App.Properties.Resources.PreviousZoom;
            resources.ApplyResources(this.previousToolButton, "previousToolButton");
            this.previousToolButton.Name = "previousToolButton";
            this.previousToolButton.Tag = "View.PreviousZoom";
            // 
            // fileToolStrip
            // 
            resources.ApplyResources(this.fileToolStrip, "fileToolStrip");
            this.fileToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.fileToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolButton,
            this.openToolButton,
            this.saveToolButton,
            this.printToolButton});
            this.fileToolStrip.Name = "fileToolStrip";
            this.fileToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClick);
            // 
            // newToolButton
            // 
            this.newToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolButton.Image = global::RaltaLia.App.Properties.Resources.New;
            resources.ApplyResources(this.newToolButton, "newToolButton");
            this.newToolButton.Name = "newToolButton";
            this.newToolButton.Tag = "File.New";
            // 
            // openToolButton
            // 
            this.openToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openToolButton.Image = global::RaltaLia.App.Properties.Resources.Open;
            resources.ApplyResources(this.openToolButton, "openToolButton");
            this.openToolButton.Name = "openToolButton";
            this.openToolButton.Tag = "File.Open";
            // 
            // saveToolButton
            // 
            this.saveToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolButton.Image = global::RaltaLia.App.Properties.Resources.Save;
            resources.ApplyResources(this.saveToolButton, "saveToolButton");
            this.saveToolButton.Name = "saveToolButton";
            this.saveToolButton.Tag = "File.Save";
            // 
            // printToolButton
            // 
            this.printToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printToolButton.Image = global::RaltaLia.App.Properties.Resources.Print;
            resources.ApplyResources(this.printToolButton, "printToolButton");
            this.printToolButton.Name = "printToolButton";
            this.printToolButton.Tag = "File.Print";
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.ImageScalingSize = new System.Drawing.Size(94, 18);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.viewMenuItem,
            this.instrumentsMenuItem,
            this.toolsMenuItem,
            this.helpMenuItem,
            this.zalleviaLogoMenuItem});
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClick);
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newMenuItem,
            this.openMenuItem,
            this.closeMenuItem,
            this.separator1MenuItem,
            this.saveMenuItem,
            this.saveAsMenuItem,
            this.separator2MenuItem,
            this.printMenuItem,
            this.printPreviewMenuItem,
            this.separator3MenuItem,
            this.restoreMenuItem,
            this.separator7MenuItem,
            this.exitMenuItem});
            resources.ApplyResources(this.fileMenuItem, "fileMenuItem");
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Tag = "File";
            this.fileMenuItem.DropDownOpening += new System.EventHandler(this.OnItemOpening);
            this.fileMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClick);
            // 
            // newMenuItem
            // 
            this.newMenuItem.Image = global::RaltaLia.App.Properties.Resources.New;
            resources.ApplyResources(this.newMenuItem, "newMenuItem");
            this.newMenuItem.Name = "newMenuItem";
            this.newMenuItem.Tag = "File.New";
            // 
            // openMenuItem
            // 
            this.openMenuItem.Image = global::RaltaLia.App.Properties.Resources.Open;
            resources.ApplyResources(this.openMenuItem, "openMenuItem");
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.Tag = "File.Open";
            // 
            // closeMenuItem
            // 
            resources.ApplyResources(this.closeMenuItem, "closeMenuItem");
            this.closeMenuItem.Name = "closeMenuItem";
            this.closeMenuItem.Tag = "File.Close";
            // 
            // separator1MenuItem
            // 
            this.separator1MenuItem.Name = "separator1MenuItem";
            resources.ApplyResources(this.separator1MenuItem, "separator1MenuItem");
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Image = global::RaltaLia.App.Properties.Resources.Save;
            resources.ApplyResources(this.saveMenuItem, "saveMenuItem");
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.Tag = "File.Save";
            // 
            // saveAsMenuItem
            // 
            resources.ApplyResources(this.saveAsMenuItem, "saveAsMenuItem");
            this.saveAsMenuItem.Name = "saveAsMenuItem";
            this.saveAsMenuItem.Tag = "File.SaveAs";
            // 
            // separator2MenuItem
            // 
            this.separator2MenuItem.Name = "separator2MenuItem";
            resources.ApplyResources(this.separator2MenuItem, "separator2MenuItem");
            // 
            // printMenuItem
            // 
            this.printMenuItem.Image = global::RaltaLia.App.Properties.Resources.Print;
            resources.ApplyResources(this.printMenuItem, "printMenuItem");
            this.printMenuItem.Name = "printMenuItem";
            this.printMenuItem.Tag = "File.Print";
            // 
            // printPreviewMenuItem
            // 
            resources.ApplyResources(this.printPreviewMenuItem, "printPreviewMenuItem");
            this.printPreviewMenuItem.Name = "printPreviewMenuItem";
            this.printPreviewMenuItem.Tag = "File.PrintPreview";
            // 
            // separator3MenuItem
            // 
            this.separator3MenuItem.Name = "separator3MenuItem";
            resources.ApplyResources(this.separator3MenuItem, "separator3MenuItem");
            // 
            // restoreMenuItem
            // 
            resources.ApplyResources(this.restoreMenuItem, "restoreMenuItem");
            this.restoreMenuItem.Name = "restoreMenuItem";
            this.restoreMenuItem.Tag = "File.RestoreSettings";
            // 
            // separator7MenuItem
            // 
            this.separator7MenuItem.Name = "separator7MenuItem";
            resources.ApplyResources(this.separator7MenuItem, "separator7MenuItem");
            // 
            // exitMenuItem
            // 
            resources.ApplyResources(this.exitMenuItem, "exitMenuItem");
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Tag = "File.Exit";
            // 
            // viewMenuItem
            // 
            this.viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.homeMenuItem,
            this.previousViewMenuItem,
            this.separator4MenuItem,
            this.statusBarMenuItem,
            this.probeBarMenuItem,
            this.setting1MenuItem,
            this.setting2MenuItem,
            this.setting3MenuItem,
            this.setting4MenuItem,
            this.separator5MenuItem,
            this.diagramsMenuItem,
            this.tabsMenuItem,
            this.separator6MenuItem,
            this.viewModeMenuItem});
            resources.ApplyResources(this.viewMenuItem, "viewMenuItem");
            this.viewMenuItem.Name = "viewMenuItem";
            this.viewMenuItem.Tag = "View";
            this.viewMenuItem.DropDownOpening += new System.EventHandler(this.OnItemOpening);
            this.viewMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClick);
            // 
            // homeMenuItem
            // 
            this.homeMenuItem.Image = global::RaltaLia.App.Properties.Resources.Home;
            resources.ApplyResources(this.homeMenuItem, "homeMenuItem");
            this.homeMenuItem.Name = "homeMenuItem";
            this.homeMenuItem.Tag = "View.Home";
            // 
            // previousViewMenuItem
            // 
            this.previousViewMenuItem.Image = global::RaltaLia.App.Properties.Resources.PreviousZoom;
            resources.ApplyResources(this.previousViewMenuItem, "previousViewMenuItem");
            this.previousViewMenuItem.Name = "previousViewMenuItem";
            this.previousViewMenuItem.Tag = "View.PreviousView";
            // 
            // separator4MenuItem
            // 
            this.separator4MenuItem.Name = "separator4MenuItem";
            resources.ApplyResources(this.separator4MenuItem, "separator4MenuItem");
            // 
            // statusBarMenuItem
            // 
            resources.ApplyResources(this.statusBarMenuItem, "statusBarMenuItem");
            this.statusBarMenuItem.Name = "statusBarMenuItem";
            this.statusBarMenuItem.Tag = "View.StatusBar";
            // 
            // probeBarMenuItem
            // 
            this.probeBarMenuItem.Image = global::RaltaLia.App.Properties.Resources.Probe;
            resources.ApplyResources(this.probeBarMenuItem, "probeBarMenuItem");
            this.probeBarMenuItem.Name = "probeBarMenuItem";
            this.probeBarMenuItem.Tag = "View.ProbeBar";
            // 
            // setting1MenuItem
            // 
            resources.ApplyResources(this.setting1MenuItem, "setting1MenuItem");
            this.setting1MenuItem.Name = "setting1MenuItem";
            this.setting1MenuItem.Tag = "View.Setting1";
            // 
            // setting2MenuItem
            // 
            resources.ApplyResources(this.setting2MenuItem, "setting2MenuItem");
            this.setting2MenuItem.Name = "setting2MenuItem";
            this.setting2MenuItem.Tag = "View.Setting2";
            // 
            // setting3MenuItem
            // 
            resources.ApplyResources(this.setting3MenuItem, "setting3MenuItem");
            this.setting3MenuItem.Name = "setting3MenuItem";
            this.setting3MenuItem.Tag = "View.Setting3";
            // 
            // setting4MenuItem
            // 
            resources.ApplyResources(this.setting4MenuItem, "setting4MenuItem");
            this.setting4MenuItem.Name = "setting4MenuItem";
            this.setting4MenuItem.Tag = "View.Setting4";
            // 
            // separator5MenuItem
            // 
            this.separator5MenuItem.Name = "separator5MenuItem";
            resources.ApplyResources(this.separator5MenuItem, "separator5MenuItem");
            // 
            // diagramsMenuItem
            // 
            resources.ApplyResources(this.diagramsMenuItem, "diagramsMenuItem");
            this.diagramsMenuItem.Name = "diagramsMenuItem";
            this.diagramsMenuItem.Tag = "View.Diagrams";
            this.diagramsMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClick);
            // 
            // tabsMenuItem
            // 
            this.tabsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tab1MenuItem,
            this.tab2MenuItem,
            this.tab3MenuItem,
            this.tab4MenuItem});
            resources.ApplyResources(this.tabsMenuItem, "tabsMenuItem");
            this.tabsMenuItem.Name = "tabsMenuItem";
            this.tabsMenuItem.Tag = "View.Tabs";
            this.tabsMenuItem.DropDownOpening += new System.EventHandler(this.OnItemOpening);
            this.tabsMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClick);
            // 
            // tab1MenuItem
            // 
            resources.ApplyResources(this.tab1MenuItem, "tab1MenuItem");
            this.tab1MenuItem.Name = "tab1MenuItem";
            this.tab1MenuItem.Tag = "View.Tabs.Tab1";
            // 
            // tab2MenuItem
            // 
            resources.ApplyResources(this.tab2MenuItem, "tab2MenuItem");
            this.tab2MenuItem.Name = "tab2MenuItem";
            this.tab2MenuItem.Tag = "View.Tabs.Tab2";
            // 
            // tab3MenuItem
            // 
            resources.ApplyResources(this.tab3MenuItem, "tab3MenuItem");
            this.tab3MenuItem.Name = "tab3MenuItem";
            this.tab3MenuItem.Tag = "View.Tabs.Tab3";
            // 
            // tab4MenuItem
            // 
            resources.ApplyResources(this.tab4MenuItem, "tab4MenuItem");
            this.tab4MenuItem.Name = "tab4MenuItem";
            this.tab4MenuItem.Tag = "View.Tabs.Tab4";
            // 
            // separator6MenuItem
            // 
            this.separator6MenuItem.Name = "separator6MenuItem";
            resources.ApplyResources(this.separator6MenuItem, "separator6MenuItem");
            // 
            // viewModeMenuItem
            // 
            this.viewModeMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.panMenuItem,
            this.zoomMenuItem,
            this.zoomWindowMenuItem});
            resources.ApplyResources(this.viewModeMenuItem, "viewModeMenuItem");
            this.viewModeMenuItem.Name = "viewModeMenuItem";
            this.viewModeMenuItem.Tag = "View.ViewMode";
            this.viewModeMenuItem.DropDownOpening += new System.EventHandler(this.OnItemOpening);
            this.viewModeMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClick);
            // 
            // panMenuItem
            // 
            this.panMenuItem.Image = global::RaltaLia.App.Properties.Resources.Pan;
            resources.ApplyResources(this.panMenuItem, "panMenuItem");
            this.panMenuItem.Name = "panMenuItem";
            this.panMenuItem.Tag = "View.ViewMode.Pan";
            // 
            // zoomMenuItem
            // 
            this.zoomMenuItem.Image = global::RaltaLia.App.Properties.Resources.Zoom;
            resources.ApplyResources(this.zoomMenuItem, "zoomMenuItem");
            this.zoomMenuItem.Name = "zoomMenuItem";
            this.zoomMenuItem.Tag = "View.ViewMode.Zoom";
            // 
            // zoomWindowMenuItem
            // 
            this.zoomWindowMenuItem.Image = global::RaltaLia.App.Properties.Resources.ZoomBox;
            resources.ApplyResources(this.zoomWindowMenuItem, "zoomWindowMenuItem");
            this.zoomWindowMenuItem.Name = "zoomWindowMenuItem";
            this.zoomWindowMenuItem.Tag = "View.ViewMode.ZoomWindow";
            // 
            // instrumentsMenuItem
            // 
            this.instrumentsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.functGenMenuItem,
            this.oscilloscopeMenuItem,
            this.spectrumAnalyzerMenuItem,
            this.trmsMenuItem,
            this.logicAnalyzerMenuItem,
            this.berMenuItem,
            this.multimeterMenuItem});
            resources.ApplyResources(this.instrumentsMenuItem, "instrumentsMenuItem");
            this.instrumentsMenuItem.Name = "instrumentsMenuItem";
            this.instrumentsMenuItem.Tag = "Instruments";
            this.instrumentsMenuItem.DropDownOpening += new System.EventHandler(this.OnItemOpening);
            this.instrumentsMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClick);
            // 
            // functGenMenuItem
            // 
            this.functGenMenuItem.Image = global::RaltaLia.App.Properties.Resources.FunctionGenerator;
            resources.ApplyResources(this.functGenMenuItem, "functGenMenuItem");
            this.functGenMenuItem.Name = "functGenMenuItem";
            this.functGenMenuItem.Tag = "Instruments.FunctionGenerator";
            // 
            // oscilloscopeMenuItem
            // 
            this.oscilloscopeMenuItem.Image = global::RaltaLia.App.Properties.Resources.Scope;
            resources.ApplyResources(this.oscilloscopeMenuItem, "oscilloscopeMenuItem");
            this.oscilloscopeMenuItem.Name = "oscilloscopeMenuItem";
            this.oscilloscopeMenuItem.Tag = "Instruments.Scope";
            // 
            // spectrumAnalyzerMenuItem
            // 
            this.spectrumAnalyzerMenuItem.Image = global::RaltaLia.App.Properties.Resources.Spectrum;
            resources.ApplyResources(this.spectrumAnalyzerMenuItem, "spectrumAnalyzerMenuItem");
            this.spectrumAnalyzerMenuItem.Name = "spectrumAnalyzerMenuItem";
            this.spectrumAnalyzerMenuItem.Tag = "Instruments.Spectrum";
            // 
            // trmsMenuItem
            // 
            this.trmsMenuItem.Image = global::RaltaLia.App.Properties.Resources.Trms;
            resources.ApplyResources(this.trmsMenuItem, "trmsMenuItem");
            this.trmsMenuItem.Name = "trmsMenuItem";
            this.trmsMenuItem.Tag = "Instruments.Trms";
            // 
            // logicAnalyzerMenuItem
            // 
            this.logicAnalyzerMenuItem.Image = global::RaltaLia.App.Properties.Resources.LogicAnalyser;
            resources.ApplyResources(this.logicAnalyzerMenuItem, "logicAnalyzerMenuItem");
            this.logicAnalyzerMenuItem.Name = "logicAnalyzerMenuItem";
            this.logicAnalyzerMenuItem.Tag = "Instruments.LogicAnalyzer";
            // 
            // berMenuItem
            // 
            this.berMenuItem.Image = global::RaltaLia.App.Properties.Resources.Ber;
            resources.ApplyResources(this.berMenuItem, "berMenuItem");
            this.berMenuItem.Name = "berMenuItem";
            this.berMenuItem.Tag = "Instruments.Ber";
            // 
            // multimeterMenuItem
            // 
            this.multimeterMenuItem.Image = global::RaltaLia.App.Properties.Resources.Multimeter;
            resources.ApplyResources(this.multimeterMenuItem, "multimeterMenuItem");
            this.multimeterMenuItem.Name = "multimeterMenuItem";
            this.multimeterMenuItem.Tag = "Instruments.Multimeter";
            // 
            // toolsMenuItem
            // 
            this.toolsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsMenuItem,
            this.adminOptionsMenuItem});
            resources.ApplyResources(this.toolsMenuItem, "toolsMenuItem");
            this.toolsMenuItem.Name = "toolsMenuItem";
            this.toolsMenuItem.Tag = "Tools";
            this.toolsMenuItem.DropDownOpening += new System.EventHandler(this.OnItemOpening);
            this.toolsMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClick);
            // 
            // optionsMenuItem
            // 
            resources.ApplyResources(this.optionsMenuItem, "optionsMenuItem");
            this.optionsMenuItem.Name = "optionsMenuItem";
            this.optionsMenuItem.Tag = "Tools.Options";
            // 
            // adminOptionsMenuItem
            // 
            resources.ApplyResources(this.adminOptionsMenuItem, "adminOptionsMenuItem");
            this.adminOptionsMenuItem.Name = "adminOptionsMenuItem";
            this.adminOptionsMenuItem.Tag = "Tools.AdminOptions";
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentAndIndexMenuItem,
            this.helpMenuSeparator1,
            this.homePageMenuItem,
            this.supportMenuItem,
            this.helpMenuSeparator2,
            this.updaterMenuItem,
            this.helpMenuSeparator3,
            this.aboutMenuItem});
            resources.ApplyResources(this.helpMenuItem, "helpMenuItem");
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Tag = "Help";
            this.helpMenuItem.DropDownOpening += new System.EventHandler(this.OnItemOpening);
            this.helpMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClick);
            // 
            // contentAndIndexMenuItem
            // 
            resources.ApplyResources(this.contentAndIndexMenuItem, "contentAndIndexMenuItem");
            this.contentAndIndexMenuItem.Name = "contentAndIndexMenuItem";
            this.contentAndIndexMenuItem.Tag = "Help.Contents";
            // 
            // helpMenuSeparator1
            // 
            this.helpMenuSeparator1.Name = "helpMenuSeparator1";
            resources.ApplyResources(this.helpMenuSeparator1, "helpMenuSeparator1");
            // 
            // homePageMenuItem
            // 
            resources.ApplyResources(this.homePageMenuItem, "homePageMenuItem");
            this.homePageMenuItem.Name = "homePageMenuItem";
            this.homePageMenuItem.Tag = "Help.HomePage";
            // 
            // supportMenuItem
            // 
            resources.ApplyResources(this.supportMenuItem, "supportMenuItem");
            this.supportMenuItem.Name = "supportMenuItem";
            this.supportMenuItem.Tag = "Help.Support";
            // 
            // helpMenuSeparator2
            // 
            this.helpMenuSeparator2.Name = "helpMenuSeparator2";
            resources.ApplyResources(this.helpMenuSeparator2, "helpMenuSeparator2");
            // 
            // updaterMenuItem
            // 
            resources.ApplyResources(this.updaterMenuItem, "updaterMenuItem");
            this.updaterMenuItem.Name = "updaterMenuItem";
            this.updaterMenuItem.Tag = "Help.Updater";
            // 
            // helpMenuSeparator3
            // 
            this.helpMenuSeparator3.Name = "helpMenuSeparator3";
            resources.ApplyResources(this.helpMenuSeparator3, "helpMenuSeparator3");
            // 
            // aboutMenuItem
            // 
            resources.ApplyResources(this.aboutMenuItem, "aboutMenuItem");
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Tag = "Help.About";
            // 
            // zalleviaLogoMenuItem
            // 
            this.zalleviaLogoMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.zalleviaLogoMenuItem, "zalleviaLogoMenuItem");
            this.zalleviaLogoMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zalleviaLogoMenuItem.Image = global::RaltaLia.App.Properties.Resources.zalleviaLogo;
            this.zalleviaLogoMenuItem.Name = "zalleviaLogoMenuItem";
            this.zalleviaLogoMenuItem.Padding = new System.Windows.Forms.Padding(0);
            this.zalleviaLogoMenuItem.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            // 
            // RightToolStripPanel
            // 
            resources.ApplyResources(this.RightToolStripPanel, "RightToolStripPanel");
            this.RightToolStripPanel.Name = "RightToolStripPanel";
            this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // LeftToolStripPanel
            // 
            resources.ApplyResources(this.LeftToolStripPanel, "LeftToolStripPanel");
            this.LeftToolStripPanel.Name = "LeftToolStripPanel";
            this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // ContentPanel
            // 
            resources.ApplyResources(this.ContentPanel, "ContentPanel");
            // 
            // dockPanel
            // 
            this.dockPanel.ActiveAutoHideContent = null;
            resources.ApplyResources(this.dockPanel, "dockPanel");
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.DockTabStatusDocument = false;
            this.dockPanel.DockTabStatusToolWindow = false;
            this.dockPanel.Name = "dockPanel";
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin3.DockStripGradient = dockPanelGradient3;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin3.TabGradient = tabGradient5;
            dockPanelSkin2.AutoHideStripSkin = autoHideStripSkin3;
            tabGradient6.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient6.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient5.ActiveTabGradient = tabGradient6;
            dockPanelGradient4.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient4.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient5.DockStripGradient = dockPanelGradient4;
            tabGradient7.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient7.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient5.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin5.DocumentGradient = dockPaneStripGradient5;
            tabGradient8.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient8.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient8.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient8.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient3.ActiveCaptionGradient = tabGradient8;
            tabGradient9.EndColor = System.Drawing.SystemColors.Control;
            tabGradient9.StartColor = System.Drawing.SystemColors.Control;
            tabGradient9.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient3.ActiveTabGradient = tabGradient9;
            dockPanelGradient5.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient5.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient3.DockStripGradient = dockPanelGradient5;
            tabGradient10.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient10.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient10.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient10.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient3.InactiveCaptionGradient = tabGradient10;
            tabGradient11.EndColor = System.Drawing.Color.Transparent;
            tabGradient11.StartColor = System.Drawing.Color.Transparent;
            tabGradient11.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient3.InactiveTabGradient = tabGradient11;
            dockPaneStripSkin5.ToolWindowGradient = dockPaneStripToolWindowGradient3;
            dockPanelSkin2.DockPaneStripSkin = dockPaneStripSkin5;
            this.dockPanel.Skin = dockPanelSkin2;
            // 
            // menuToolbarPanel
            // 
            this.menuToolbarPanel.Controls.Add(this.menuStrip);
            this.menuToolbarPanel.Controls.Add(this.instrumentsToolStrip);
            this.menuToolbarPanel.Controls.Add(this.drawingToolStrip);
            this.menuToolbarPanel.Controls.Add(this.fileToolStrip);
            resources.ApplyResources(this.menuToolbarPanel, "menuToolbarPanel");
            this.menuToolbarPanel.Name = "menuToolbarPanel";
            this.menuToolbarPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.menuToolbarPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // statusPanel
            // 
            this.statusPanel.Controls.Add(this.statusStrip);
            resources.ApplyResources(this.statusPanel, "statusPanel");
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.statusPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // AppForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.menuToolbarPanel);
            this.Controls.Add(this.statusPanel);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "AppForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.instrumentsToolStrip.ResumeLayout(false);
            this.instrumentsToolStrip.PerformLayout();
            this.drawingToolStrip.ResumeLayout(false);
            this.drawingToolStrip.PerformLayout();
            this.fileToolStrip.ResumeLayout(false);
            this.fileToolStrip.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.menuToolbarPanel.ResumeLayout(false);
            this.menuToolbarPanel.PerformLayout();
            this.statusPanel.ResumeLayout(false);
            this.statusPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Protected so derived forms can add components to it. InitializeComponent here leaves it
        /// unassigned.
        /// </summary>
        protected System.ComponentModel.IContainer components;
        /// <summary>
        /// Shown or hidden by the View.StatusBar case. It sits inside statusPanel.
        /// </summary>
        protected System.Windows.Forms.StatusStrip statusStrip;
        /// <summary>
        /// Holds the instrument buttons and the probe button. Its Visible and Enabled follow the
        /// combined instrument expression.
        /// </summary>
        protected System.Windows.Forms.ToolStrip instrumentsToolStrip;
        /// <summary>
        /// Tagged "View.ProbeBar" even though it sits on the instruments toolbar, so clicks reach
        /// OnItemClick with the same tag as the View menu item.
        /// </summary>
        protected System.Windows.Forms.ToolStripButton probeButton;
        protected System.Windows.Forms.ToolStripButton scopeToolButton;
        protected System.Windows.Forms.ToolStripButton spectrumToolButton;
        protected System.Windows.Forms.ToolStripButton trmsToolButton;
        protected System.Windows.Forms.ToolStripButton logicAnalyzerToolButton;
        protected System.Windows.Forms.ToolStripButton berToolButton;
        /// <summary>
        /// Holds pan, zoom, zoom box, home and previous buttons. Only the toolbar as a whole is
        /// gated, by the drawing flag.
        /// </summary>
        protected System.Windows.Forms.ToolStrip drawingToolStrip;
        protected System.Windows.Forms.ToolStripButton panToolButton;
        protected System.Windows.Forms.ToolStripButton zoomToolButton;
        protected System.Windows.Forms.ToolStripButton zoomBoxToolButton;
        protected System.Windows.Forms.ToolStripButton homeToolButton;
        protected System.Windows.Forms.ToolStripButton previousToolButton;
        /// <summary>
        /// Holds new, open, save and print buttons, gated together by the file flag.
        /// </summary>
        protected System.Windows.Forms.ToolStrip fileToolStrip;
        protected System.Windows.Forms.ToolStripButton newToolButton;
        protected System.Windows.Forms.ToolStripButton openToolButton;
        protected System.Windows.Forms.ToolStripButton saveToolButton;
        protected System.Windows.Forms.ToolStripButton printToolButton;
        /// <summary>
        /// Set as the form's MainMenuStrip. Its renderer is replaced in the constructor.
        /// </summary>
        protected System.Windows.Forms.MenuStrip menuStrip;
        /// <summary>
        /// Its drop-down is closed explicitly in the File.Exit case before the form closes.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem newMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem openMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem closeMenuItem;
        protected System.Windows.Forms.ToolStripSeparator separator1MenuItem;
        protected System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem saveAsMenuItem;
        protected System.Windows.Forms.ToolStripSeparator separator2MenuItem;
        protected System.Windows.Forms.ToolStripMenuItem printMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem printPreviewMenuItem;
        protected System.Windows.Forms.ToolStripSeparator separator3MenuItem;
        /// <summary>
        /// Tag "File.Exit" is handled in the base switch and is never hidden by the flags.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem viewMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem homeMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem previousViewMenuItem;
        protected System.Windows.Forms.ToolStripSeparator separator4MenuItem;
        /// <summary>
        /// Tag "View.StatusBar". Its Checked state is the only record of whether the status strip
        /// is on.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem statusBarMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem probeBarMenuItem;
        protected System.Windows.Forms.ToolStripSeparator separator5MenuItem;
        /// <summary>
        /// InitializeComponent adds no children, but its DropDownItemClicked is wired to
        /// OnItemClick, so items a derived form adds are dispatched by tag.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem diagramsMenuItem;
        protected System.Windows.Forms.ToolStripSeparator separator6MenuItem;
        /// <summary>
        /// Holds pan, zoom and zoom window items whose tags match the drawing toolbar buttons,
        /// except zoom window, which uses "View.ViewMode.ZoomWindow" rather than "ZoomBox".
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem viewModeMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem panMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem zoomMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem zoomWindowMenuItem;
        /// <summary>
        /// Visible and enabled whenever any instrument or probe flag is set.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem instrumentsMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem oscilloscopeMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem spectrumAnalyzerMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem trmsMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem logicAnalyzerMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem berMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem toolsMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem optionsMenuItem;
        /// <summary>
        /// Gated by MenuAdminOptions alone.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem adminOptionsMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        /// <summary>
        /// Right-aligned, image-only item with no Tag, so clicks on it reach OnItemClick and fall
        /// through.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem zalleviaLogoMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem contentAndIndexMenuItem;
        protected System.Windows.Forms.ToolStripSeparator helpMenuSeparator1;
        /// <summary>
        /// Toggled together with updaterMenuItem in Translate.
        /// </summary>
        protected System.Windows.Forms.ToolStripSeparator helpMenuSeparator2;
        protected System.Windows.Forms.ToolStripSeparator helpMenuSeparator3;
        protected System.Windows.Forms.ToolStripMenuItem homePageMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem supportMenuItem;
        /// <summary>
        /// Fills the form's MDI area. The View.StatusBar case resizes it to the client size.
        /// </summary>
        protected WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        /// <summary>
        /// Holds only the status strip.
        /// </summary>
        protected System.Windows.Forms.ToolStripPanel statusPanel;
        protected System.Windows.Forms.ToolStripPanel TopToolStripPanel;
        protected System.Windows.Forms.ToolStripPanel RightToolStripPanel;
        protected System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
        protected System.Windows.Forms.ToolStripContentPanel ContentPanel;
        /// <summary>
        /// Holds the menu strip and the three toolbars, so the captured toolbar locations are
        /// positions within this panel.
        /// </summary>
        protected System.Windows.Forms.ToolStripPanel menuToolbarPanel;
        protected System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
        protected System.Windows.Forms.ToolStripSeparator separator7MenuItem;
        /// <summary>
        /// Tag "File.RestoreSettings" resets all settings. No flag hides it.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem restoreMenuItem;
        /// <summary>
        /// Tags "View.Setting1" to "View.Setting4" are not handled in the base switch.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem setting1MenuItem;
        protected System.Windows.Forms.ToolStripMenuItem setting2MenuItem;
        protected System.Windows.Forms.ToolStripMenuItem setting3MenuItem;
        protected System.Windows.Forms.ToolStripMenuItem setting4MenuItem;
        /// <summary>
        /// Holds the four tab items. Its own visibility is derived from the four tab keys.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem tabsMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem tab2MenuItem;
        protected System.Windows.Forms.ToolStripMenuItem tab3MenuItem;
        protected System.Windows.Forms.ToolStripMenuItem tab4MenuItem;
        protected System.Windows.Forms.ToolStripMenuItem tab1MenuItem;
        /// <summary>
        /// Gated by ResKeyAbout, and its text comes from that key's resource.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        protected System.Windows.Forms.ToolStripButton functGenButton;
        protected System.Windows.Forms.ToolStripButton multimeterButton;
        protected System.Windows.Forms.ToolStripMenuItem functGenMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem multimeterMenuItem;
        /// <summary>
        /// Private, unlike the other controls, so derived forms control it only through
        /// SetUpdaterVisibleInHelpMenu and the next Translate.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem updaterMenuItem;
        #endregion
    }
}
