/*
 * Shows the application's module settings in a property grid on a dockable, fixed-size settings
 * panel. InitializePropertyGrid builds one property bag from two setting categories of the
 * module's settings and returns it, and OnSettingsChanged puts that same bag back into the grid.
 * The constructor registers the form's language provider before applying the current UI culture's
 * language.
 */
using System;

namespace RaltaLia.Instruments.LVAmVoltmeter
{
    public class LVAmVoltmeterSettingsForm : RaltaLia.Windows.GuiComponents.LVSettingsPanel, RaltaLia.Localization.ITranslatableContainer
    {
        private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
        private System.ComponentModel.Container components = null;
        private RaltaLia.PropertyBag amVoltmeterLin;
        private RaltaLia.PropertyBag rangeSelected;

        /// <summary>
        /// Constructor
        /// </summary>
        public LVAmVoltmeterSettingsForm()
        {
            InitializeComponent();

            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.HelpVisible    = false;

            // Setup language provider
            RaltaLia.Localization.LVLanguage.LanguagePropertyProviderHashtable.
                Add(this, this.languageProvider);

            // This runs after the provider is added to the table, so the entry for this form
            // already exists when the language is applied.
            base.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// Method return a resource manager for this form containing string to be Localized
        /// </summary>
        /// <returns>The resource manager to use for Localization</returns>
        public System.Resources.ResourceManager GetRessMgr()
        {
            // Resources are looked up in the assembly that contains this form.
            return RaltaLia.Localization.LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Invoked when the settings change.
        /// </summary>
        public void OnSettingsChanged(object sender, System.EventArgs args)
        {
            // With no module loaded the grid keeps whatever object it already shows.
            if (LVAmVoltmeter.GetApp().Module != null)
            {
                // If InitializePropertyGrid never ran with a module present, amVoltmeterLin is
                // still null, and the grid is given null.
                rangeSelected = this.amVoltmeterLin;
                this.propertyGrid.SelectedObject = rangeSelected;
            }
        }
        /// <summary>
        /// Disposes the object.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        protected override RaltaLia.PropertyBag InitializePropertyGrid()
        {
            if (LVAmVoltmeter.GetApp() != null && LVAmVoltmeter.GetApp().Module != null)
            {
                // Each call starts a new bag, so the bag from an earlier call is replaced.
                this.amVoltmeterLin = new RaltaLia.PropertyBag();

                base.ActivateSection(LVAmVoltmeter.GetApp().Module.Settings,
                    this.amVoltmeterLin, new RaltaLia.LVSettingCategory("AmVoltmeter"));

                // Both categories feed the same bag, so the grid lists their entries together.
                base.ActivateSection(LVAmVoltmeter.GetApp().Module.Settings,
                    this.amVoltmeterLin, new RaltaLia.LVSettingCategory("AmVoltmeterLin"));

                rangeSelected = amVoltmeterLin;
            }
            
            // Without an app or module this returns the previous bag, or null if none was ever
            // built.
            return rangeSelected;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Size = new System.Drawing.Size(160, 145);
            // 
            // LVAmVoltmeterSettingsForm
            // 
            this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\PinDiodeBias.chm";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(160, 151);
            this.ControlBox = false;
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpFileName = "PinDiodeBias.chm";
            this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\PinDiodeBias.chm";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.Location = new System.Drawing.Point(200, 200);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVAmVoltmeterSettingsForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide;
            this.ShowInTaskbar = false;
            this.TabText = "Settings";
            this.Text = "Settings";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
