using System;
using System.Resources;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;

namespace RaltaLia.CallaRex
{
	public class LVAboutMWForm : LVForm, ITranslatableContainer
	{


		private LVLabel versionLabel;
		private LVLabel copyrightLabel;
		private LVLanguagePropertyProvider languageProvider;
		private LVLabel nameLabel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		LinkLabel link;
		private LVButton okButton;

		public LVAboutMWForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
			SetLanguage(Thread.CurrentThread.CurrentUICulture.Name); 
		}

		public System.Resources.ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		public string Title
		{
			get
			{
				return Text;
			}
			set
			{
				Text = value; 
			}
		}

 
		public string SoftName
		{
			get
			{
				return nameLabel.Text;
			}
			set
			{
				nameLabel.Text = value; 
			}
		}


		public string Version
		{
			set
			{
				// The setter puts the translated LKEY_182 text and a space in front, so a value of
				// 2.1 gives that text followed by " 2.1". There is no getter.
				versionLabel.Text = LVLanguage.GetText("LKEY_182", Assembly.GetExecutingAssembly()) + " " + value; 

			}
		}


		public string Year
		{
			set
			{
				// Works like Version, but uses the LKEY_183 text in front of the value.
				copyrightLabel.Text = LVLanguage.GetText("LKEY_183", Assembly.GetExecutingAssembly()) + " " + value; 

			}
		}

		public LVLabel NameLabel
		{
			get
			{
				return nameLabel;
			}
			set
			{
				nameLabel = value;
			}
		}

		public LVLabel VersionLabel
		{
			get
			{
				return versionLabel;
			}
			set
			{
				versionLabel = value;
			}
		}


		public LVLabel CopyrightLabel
		{
			get
			{
				return copyrightLabel;
			}
			set
			{
				copyrightLabel = value;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVAboutMWForm));
			this.nameLabel = new RaltaLia.Windows.Forms.LVLabel();
			this.versionLabel = new RaltaLia.Windows.Forms.LVLabel();
			this.copyrightLabel = new RaltaLia.Windows.Forms.LVLabel();
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.okButton = new RaltaLia.Windows.Forms.LVButton();
			this.link = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nameLabel.Location = new System.Drawing.Point(107, 26);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(256, 32);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "name";
			// 
			// versionLabel
			// 
			this.versionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.versionLabel.Location = new System.Drawing.Point(128, 82);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(248, 23);
			this.versionLabel.TabIndex = 2;
			this.versionLabel.Text = "version";
			// 
			// copyrightLabel
			// 
			this.copyrightLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.copyrightLabel.Location = new System.Drawing.Point(129, 116);
			this.copyrightLabel.Name = "copyrightLabel";
			this.copyrightLabel.Size = new System.Drawing.Size(248, 23);
			this.copyrightLabel.TabIndex = 4;
			this.copyrightLabel.Text = "copyright";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.okButton.Location = new System.Drawing.Point(349, 188);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.languageProvider.SetTranslationID(this.okButton, "LKEY_184");
			this.okButton.Click += new System.EventHandler(this.OnOkButtonClick);
			// 
			// link
			// 
			this.link.Location = new System.Drawing.Point(129, 148);
			this.link.Name = "link";
			this.link.Size = new System.Drawing.Size(152, 23);
			this.link.TabIndex = 7;
			this.link.TabStop = true;
			this.link.Text = "Visit our Website";
			this.languageProvider.SetTranslationID(this.link, "LKEY_207");
			this.link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkLinkClicked);
			// 
			// LVAboutMWForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(436, 223);
			this.ControlBox = false;
			this.Controls.Add(this.link);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.copyrightLabel);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.nameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVAboutMWForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.ResumeLayout(false);

		}

		private void OnOkButtonClick(object sender, System.EventArgs e) {
			Hide();
		}
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Cancelling the close keeps the form alive; Hide lets the same instance be shown
			// again later. Mono raises Closing also when ShowDialog ends on the hidden form: that
			// one is let through, with a result, as only then does Mono enable the windows
			// ShowDialog disabled.
			if (Visible)
				e.Cancel = true;
			Hide();
			if (DialogResult == DialogResult.None)
				DialogResult = DialogResult.Cancel;
		}


		private void OnLinkLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
		
			bool error = false;
			try 
			{
				System.Diagnostics.Process.Start("http://www.vendor.example");
			}
			catch
			{
				error = true;
			}
			// This branch runs only if starting the address directly threw. It reads the launcher
			// command registered for HTML files and passes the address to that executable. Any
			// failure here is ignored.
			if (error)
			{
				try 
				{
					string path;
					path = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("htmlfile\\shell\\open\\command").GetValue("").ToString();
					// The command may be quoted and may carry arguments. The leading quote is
					// removed and everything after ".exe" is cut, so "C:\App\viewer.exe" -arg
					// becomes C:\App\viewer.exe.
					if ((path.Length > 1) && (path[0] == '"'))
					{
						path = path.Remove(0,1);						
					}
					int index = path.IndexOf(".exe");
					path = path.Remove(index + 4, path.Length - index - 4);
					System.Diagnostics.Process.Start(path, "http://www.vendor.example");			
				}
				catch {}
			}
  		}

		#endregion
	}

}
