/*
 * Shows a modal password prompt and decides whether the application may go on. The typed text is
 * encrypted with LVXmlFileSettings.EncryptValue and compared with the stored encrypted password. A
 * wrong entry shows a message and counts an attempt, and the third failure aborts the dialog. When
 * the dialog closes without a valid password, it closes its owner, or kills the whole process if
 * it has no owner. A separate static helper looks for a CD-ROM drive whose volume label starts
 * with a given key.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Summary description for LVPswdDlg.
	/// </summary>
	public class LVPswdDlg : LVForm, ITranslatableContainer
	{
		// Fields
		private System.Windows.Forms.IWin32Window mOwnerDialog;
		/// <summary>
		/// Already-encrypted password; it only matches input that EncryptValue turns into exactly
		/// the same string.
		/// </summary>
		private string encryptedSettingsPassword;

		/// <summary>
		/// this is for preventing the client window 
		/// to close at the same time the dialog password
		/// closes. If two routines close at the same time
		/// then the system crashes. Not sure about that
		/// but it may happen.
		/// </summary>
		private bool isClosing;
		/// <summary>
		/// Key that CheckAppCD can match against a volume label prefix.
		/// </summary>
		protected string cdKey = "";
		private System.ComponentModel.IContainer components;


		// Constructor

		public LVPswdDlg(string cdKey, string encryptedSettingsPassword) : base()
		{
			// Required for Windows Form Designer support
			//
			this.cdKey = cdKey;
			mOwnerDialog = null;
			// Counting starts at 1, so the first and second failures are counted and the third
			// failure, when mAttempts is 3, aborts.
			mAttempts = 1;
			this.encryptedSettingsPassword = encryptedSettingsPassword;

			InitializeComponent();

			// Registers the language provider for this form before SetLanguage runs, so
			// translation IDs set in InitializeComponent can be resolved.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this,
				mLanguageProvider);

			mPswdValid = false;
			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);

		}

		#region ITranslateCongainer implementation
		public System.Resources.ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(
				System.Reflection.Assembly.GetExecutingAssembly());
		}
		#endregion

		#region properties

		public bool PasswordValid
		{
			get
			{
				return mPswdValid;
			}
		}

		#endregion

		#region IDisposable overrided method
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mPswdLbl = new RaltaLia.Windows.Forms.LVLabel();
			this.mPswdTb = new RaltaLia.Windows.Forms.LVTextBox();
			this.mPswdBtn = new RaltaLia.Windows.Forms.LVButton();
			this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.SuspendLayout();
			// 
			// mPswdLbl
			// 
			this.mPswdLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mPswdLbl.Location = new System.Drawing.Point(16,16);
			this.mPswdLbl.Name = "mPswdLbl";
			this.mPswdLbl.Size = new System.Drawing.Size(288,32);
			this.mPswdLbl.TabIndex = 0;
			this.mPswdLbl.Text = "Please enter your password";
			this.mLanguageProvider.SetTranslationID(this.mPswdLbl, "LKEY_12");
			// 
			// mPswdTb
			// 
			this.mPswdTb.Location = new System.Drawing.Point(16,56);
			this.mPswdTb.Name = "mPswdTb";
			this.mPswdTb.PasswordChar = '*';
			this.mPswdTb.Size = new System.Drawing.Size(280,20);
			this.mPswdTb.TabIndex = 1;
			// 
			// mPswdBtn
			// 
			this.mPswdBtn.Location = new System.Drawing.Point(224,88);
			this.mPswdBtn.Name = "mPswdBtn";
			this.mPswdBtn.Size = new System.Drawing.Size(75,23);
			this.mPswdBtn.TabIndex = 2;
			this.mPswdBtn.Text = "OK";
			this.mLanguageProvider.SetTranslationID(this.mPswdBtn, "LKEY_14");
			this.mPswdBtn.Click += new System.EventHandler(this.mPswdBtn_Click);
			// 
			// LVPswdDlg
			// 
			this.AcceptButton = this.mPswdBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5,13);
			this.ClientSize = new System.Drawing.Size(314,121);
			this.Controls.Add(this.mPswdBtn);
			this.Controls.Add(this.mPswdTb);
			this.Controls.Add(this.mPswdLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVPswdDlg";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Password Protection";
			this.mLanguageProvider.SetTranslationID(this, "LKEY_11");
			this.Closed += new System.EventHandler(this.LVPswdDlg_Closed);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region public methods

		/// <summary>
		/// Returns true at the first CD-ROM drive whose label starts with cdKey; for example, key
		/// "ABC" matches label "ABC_01". Drive letters A and B are skipped, and any exception while
		/// probing a drive skips only that drive. If no drive matches, the result is false.
		/// </summary>
		public static bool CheckAppCD(string cdKey)
		{
			string[] logDrv = System.IO.Directory.GetLogicalDrives();
			foreach(string drive in logDrv)
			{
				try
				{
					Uri CDPath = new Uri(drive);
					// For a drive such as "C:\", the file Uri's AbsolutePath is "C:/", so its
					// first character is the drive letter.
					if(CDPath.AbsolutePath.Substring(0,1) != "A" &&
						CDPath.AbsolutePath.Substring(0,1) != "B")
					{
						Alletec.SysInfo.VolumeInfo info = new Alletec.SysInfo.VolumeInfo(CDPath);
						if((info.VolumeType == Alletec.SysInfo.VolumeTypes.CDROM) &&
							(info.Label.StartsWith(cdKey)))
						{
							return true;
						}
					}
				}
				catch
				{
					continue;
				}
			}
			return false;
		}

		#endregion

		#region private methods

		/// <summary>
		/// Exceptions from EncryptValue are not caught here; mPswdBtn_Click catches them.
		/// </summary>
		private bool ValidatePassword(string source)
		{
			// Encrypt the specified string using the algorithm specified.
			string srcEncrypted = 
				Util.LVXmlFileSettings.EncryptValue(source);

			// Compare the encrypted string with the hash
			return (encryptedSettingsPassword.CompareTo(srcEncrypted) == 0);
		}
		#endregion

		#region event handlers

		private void mPswdBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// If validation throws, the message is shown and the method returns early, so that
				// click neither clears the box nor counts an attempt.
				mPswdValid = ValidatePassword(mPswdTb.Text);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				mPswdValid = false;
				return;
			}
			mPswdTb.Text = "";
			CheckPassword();
		}

		private void LVPswdDlg_Closed(object sender, System.EventArgs e)
		{
			if(!mPswdValid)
			{
				if(Owner != null)
				{
					// isClosing stops the owner from being closed a second time if this handler
					// runs again during Owner.Close.
					if(!Owner.Disposing && !isClosing)
					{
						isClosing = true;
						Owner.Close();
					}
				}
				else
				{
					// With no owner, a failed or cancelled prompt ends the process immediately.
					System.Diagnostics.Process.GetCurrentProcess().Kill();
				}
			}
		}
		#endregion

		#region pseudo private methods

		public void CheckPassword()
		{
			if(!PasswordValid)
			{
				// The third wrong entry aborts; earlier wrong entries warn the user and keep the
				// dialog open.
				if (mAttempts == 3)
				{
					string msg = 
						LVLanguage.GetText("LKEY_19",
							System.Reflection.Assembly.GetExecutingAssembly());
					string title =
						LVLanguage.GetText("LKEY_20",
							System.Reflection.Assembly.GetExecutingAssembly());

					MessageBox.Show(this, msg, title,
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
					DialogResult = DialogResult.Abort;
					Close();
				}
				else
				{
					string msg = 
						LVLanguage.GetText("LKEY_21",
							System.Reflection.Assembly.GetExecutingAssembly());
					string title =
						LVLanguage.GetText("LKEY_22",
							System.Reflection.Assembly.GetExecutingAssembly());

					MessageBox.Show(this, msg, title,
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
					mAttempts++;
					Show();
				}
			}
			else
			{
				mAttempts++;
				DialogResult = DialogResult.OK;
				Close();
				if(Owner != null)
				{
					// When an ownerDialog was supplied, the ShowDialog overload re-shows the owner
					// modally itself, so it is shown here only when there is none.
					if(mOwnerDialog == null)
					{
						Owner.Show();
					}
				}
			}
		}

		#endregion

		#region methods

		/// <summary>
		/// Shows this dialog with an 
		/// <see cref="IWin32Window" /> window as owner.
		/// </summary>
		/// <param name="owner">An <see cref="IWin32Window" /> representing 
		/// the window which owns this window.</param>
		/// <param name="ownerDialog">An <see cref="IWin32Window" /> representing 
		/// the window which owns this dialog window.</param>
		public void ShowDialog(
			IWin32Window owner,
			IWin32Window ownerDialog)
		{
			mOwnerDialog = ownerDialog;
			// Blocks until the prompt closes; afterwards owner must be a Form, or the cast below
			// throws.
			ShowDialog(owner);

			if(mPswdValid){((Form)owner).ShowDialog(mOwnerDialog);}
		}
		#endregion

		#region private local attributes

		private int mAttempts;
		private RaltaLia.Windows.Forms.LVLabel mPswdLbl;
		private RaltaLia.Windows.Forms.LVTextBox mPswdTb;
		private RaltaLia.Windows.Forms.LVButton mPswdBtn;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider mLanguageProvider;
		private bool mPswdValid;

		#endregion
	}
}
