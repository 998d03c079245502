using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.Util;
using RaltaLia.Windows.GuiComponents;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// 011 (RaltaLia.Windows): settings password dialog and the documents of file modules.
	/// </summary>
	public class GuiTests
	{
		[Serializable]
		private class TableFile : LVFile
		{
			public int NbrCol;
		}

		/// <summary>
		/// Types each text into the dialog and clicks OK, closing the message boxes it shows;
		/// returns how many it showed.
		/// </summary>
		private static int Enter(LVPswdDlg paramDialog, params string[] paramTexts)
		{
			int aMessages = 0;
			Timer aCloser = new Timer();
			aCloser.Interval = 50;
			aCloser.Tick += delegate
			{
				foreach (Form aBox in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
				{
					aMessages++;
					aBox.Close();
				}
			};
			paramDialog.Shown += delegate
			{
				foreach (string aText in paramTexts)
				{
					paramDialog.Controls["mPswdTb"].Text = aText;
					((Button)paramDialog.Controls["mPswdBtn"]).PerformClick();
				}
			};
			using (Form aOwner = new Form())
			{
				aCloser.Start();
				paramDialog.ShowDialog(aOwner);
				aCloser.Stop();
			}
			return aMessages;
		}

		[Fact]
		public void PasswordDialogRefusesWrongPasswordsAndGivesUpAfterTheThird()
		{
			LVPswdDlg aDialog = new LVPswdDlg("", LVXmlFileSettings.EncryptValue("secret"));
			Assert.Equal(3, Enter(aDialog, "wrong", "Secret", "secret "));
			Assert.False(aDialog.PasswordValid);
			Assert.Equal(DialogResult.Abort, aDialog.DialogResult);

			aDialog = new LVPswdDlg("", LVXmlFileSettings.EncryptValue("secret"));
			Assert.Equal(1, Enter(aDialog, "wrong", "secret"));
			Assert.True(aDialog.PasswordValid);
			Assert.Equal(DialogResult.OK, aDialog.DialogResult);
		}

		[Fact]
		public void SavedDocumentOpensAgainAndJoinsTheRecentFiles()
		{
			string aPath = Path.Combine(Path.GetTempPath(), "GuiTests" + Guid.NewGuid().ToString("N") + ".tbl");
			try
			{
				LVFileManager aManager = new LVFileManager(5, "GuiTestsMRU");
				TableFile aFile = new TableFile();
				aFile.NbrCol = 7;
				int aNew = aManager.New(aFile);
				Assert.True(aManager[aNew].NeverBeenSaved);
				aManager.SaveAs(aNew, aPath);
				aManager.Close(aNew);
				Assert.Null(aManager.CurrentFile);

				int aOpened = aManager.Open(aPath);
				Assert.True(aOpened >= 0);
				Assert.Same(aManager[aOpened], aManager.CurrentFile);
				Assert.Equal(7, ((TableFile)aManager.CurrentFile).NbrCol);
				Assert.False(aManager.CurrentFile.NeverBeenSaved);
				Assert.Equal(Path.GetFullPath(aPath), aManager.MRUFiles[0]);
				Assert.True(aManager.Open(Path.GetTempPath() + "missing.tbl") < 0);
			}
			finally
			{
				File.Delete(aPath);
			}
		}
	}
}
