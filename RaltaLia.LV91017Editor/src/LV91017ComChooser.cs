/*
 * A modal dialog where the user picks a serial port and a baud rate. The caller fills the port
 * list with SetComPortNames before showing the form, then reads ComPortName and BaudRate once the
 * dialog returns OK. The rate list is built in InitializeComponent and preselected in the
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

namespace RaltaLia.LV91017Editor
{
    /// <summary>
    /// Summary description for LV91017ComChooser.
    /// </summary>
    public class LV91017ComChooser : RaltaLia.Windows.Forms.LVForm
    {
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ComboBox comComboBox;
        private RaltaLia.Windows.Forms.LVGroupBox lvGroupBox1;
        private RaltaLia.Windows.Forms.LVGroupBox lvGroupBox2;
        private System.Windows.Forms.ComboBox rateComboBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;

        public LV91017ComChooser()
		{
			InitializeComponent();

            // Selects the last rate, "19200", as the default; this must come after
            // InitializeComponent, which fills the list in ascending order.
            this.rateComboBox.SelectedIndex = this.rateComboBox.Items.Count - 1;
		}

        /// <summary>
        /// Each call appends to the existing items rather than replacing them, and always leaves
        /// index 0 selected.
        /// </summary>
        public void SetComPortNames(string[] list)
        {
            if (list.Length > 0)
            {
                for (int i = 0; i < list.Length; ++i)
                    comComboBox.Items.Add(list[i]);

                comComboBox.SelectedIndex = 0;
            }
            else
            {
                // With an empty list, a single localized placeholder is added and the box
                // disabled, so ComPortName then returns that placeholder text rather than a port
                // name.
                comComboBox.Items.Add(RaltaLia.Localization.LVLanguage.GetText("LKEY_48", System.Reflection.Assembly.GetExecutingAssembly()));
                comComboBox.Enabled = false;
                comComboBox.SelectedIndex = 0;
            }
        }

        public string ComPortName
        {
            get { return comComboBox.SelectedItem.ToString(); }
        }

        public LV91017Settings.BaudRate BaudRate
        {
            get 
            { 
                // Maps the displayed text to the enum, e.g. "9600" gives Baud9600; any text not
                // matched falls through to Baud19200.
                switch (rateComboBox.SelectedItem.ToString())
                {
                    case "150":     return LV91017Settings.BaudRate.Baud150;
                    case "300":     return LV91017Settings.BaudRate.Baud300;
                    case "600":     return LV91017Settings.BaudRate.Baud600;
                    case "1200":    return LV91017Settings.BaudRate.Baud1200;
                    case "1800":    return LV91017Settings.BaudRate.Baud1800;
                    case "2400":    return LV91017Settings.BaudRate.Baud2400;
                    case "3600":    return LV91017Settings.BaudRate.Baud3600;
                    case "4800":    return LV91017Settings.BaudRate.Baud4800;
                    case "7200":    return LV91017Settings.BaudRate.Baud7200;
                    case "9600":    return LV91017Settings.BaudRate.Baud9600;
                    case "19200":   return LV91017Settings.BaudRate.Baud19200;
                }

                return LV91017Settings.BaudRate.Baud19200;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, so ShowDialog returns OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Escape also ends here, because this button is the form's CancelButton.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container holds the language provider, so disposing it releases that component
			// too.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.comComboBox = new System.Windows.Forms.ComboBox();
            this.lvGroupBox1 = new RaltaLia.Windows.Forms.LVGroupBox();
            this.lvGroupBox2 = new RaltaLia.Windows.Forms.LVGroupBox();
            this.rateComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.lvGroupBox1.SuspendLayout();
            this.lvGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir()+"\\Zallevia Didactic\\Helps\\LV32bitsuPEditor0.chm";
            // 
            // comComboBox
            // 
            this.comComboBox.FormattingEnabled = true;
            this.comComboBox.Location = new System.Drawing.Point(15, 30);
            this.comComboBox.Name = "comComboBox";
            this.comComboBox.Size = new System.Drawing.Size(170, 21);
            this.comComboBox.TabIndex = 0;
            // 
            // lvGroupBox1
            // 
            this.lvGroupBox1.Controls.Add(this.comComboBox);
            this.lvGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.lvGroupBox1.Name = "lvGroupBox1";
            this.lvGroupBox1.Size = new System.Drawing.Size(204, 72);
            this.lvGroupBox1.TabIndex = 1;
            this.lvGroupBox1.TabStop = false;
            this.lvGroupBox1.Text = "COM Port Name";
            this.languageProvider.SetTranslationID(this.lvGroupBox1, "LKEY_50");
            // 
            // lvGroupBox2
            // 
            this.lvGroupBox2.Controls.Add(this.rateComboBox);
            this.lvGroupBox2.Location = new System.Drawing.Point(12, 103);
            this.lvGroupBox2.Name = "lvGroupBox2";
            this.lvGroupBox2.Size = new System.Drawing.Size(204, 73);
            this.lvGroupBox2.TabIndex = 2;
            this.lvGroupBox2.TabStop = false;
            this.lvGroupBox2.Text = "Baud Rate";
            this.languageProvider.SetTranslationID(this.lvGroupBox2, "LKEY_51");
            // 
            // rateComboBox
            // 
            this.rateComboBox.FormattingEnabled = true;
            this.rateComboBox.Items.AddRange(new object[] {
            "150",
            "300",
            "600",
            "1200",
            "1800",
            "2400",
            "3600",
            "4800",
            "7200",
            "9600",
            "19200"});
            this.rateComboBox.Location = new System.Drawing.Point(15, 30);
            this.rateComboBox.Name = "rateComboBox";
            this.rateComboBox.Size = new System.Drawing.Size(170, 21);
            this.rateComboBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(60, 199);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.languageProvider.SetTranslationID(this.okButton, "LKEY_52");
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(141, 199);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.languageProvider.SetTranslationID(this.cancelButton, "LKEY_53");
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // LV91017ComChooser
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(230, 234);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.lvGroupBox2);
            this.Controls.Add(this.lvGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpFileName = "LV32bitsuPEditor0.chm";
            this.HelpKeyword = "Html\\Preparing.htm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\Preparing.htm");
            this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir()+"\\Zallevia Didactic\\Helps\\LV32bitsuPEditor0.chm";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.MaximizeBox = false;
            this.Name = "LV91017ComChooser";
            this.mHelpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Serial Port Settings";
            this.languageProvider.SetTranslationID(this, "LKEY_49");
            this.lvGroupBox1.ResumeLayout(false);
            this.lvGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
    }
}
