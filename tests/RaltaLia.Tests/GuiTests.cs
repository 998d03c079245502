/*
 * Exercises dialogs and helpers of RaltaLia.Windows.GuiComponents through Windows Forms. A
 * password dialog is driven by a handler that types texts once it is shown, while a timer closes
 * the message boxes it raises. The module and print selectors are clicked through with
 * MessageLoop.ClickOver. A settings panel is built over two settings that share a name.
 * LVFileManager saves, closes and reopens a small document.
 */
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
	[Collection("WinForms")]
	public class GuiTests
	{
		[Serializable]
		private class TableFile : LVFile
		{
			/// <summary>
			/// The one field whose value must survive saving and reopening.
			/// </summary>
			public int NbrCol;
		}

		/// <summary>
		/// Two settings of one section that share a name, as a module's settings hold them.
		/// </summary>
		private class MeterSettings : LVCommonSettings
		{
			public MeterSettings()
			{
				LVSettingCategory[] aSection = { new LVSettingCategory("Meter") };
				// Both settings are named Gain in section Meter and differ only in their first two
				// arguments; the panel must still list two properties with distinct names.
				mSettings.Add(new LVSetting(1f, 0, "Gain", "Meter", "", typeof(float), aSection));
				mSettings.Add(new LVSetting(2f, 1, "Gain", "Meter", "", typeof(float), aSection));
			}
		}

		private class MeterPanel : LVSettingsPanel
		{
			protected override PropertyBag InitializePropertyGrid()
			{
				PropertyBag aBag = new PropertyBag();
				ActivateSection(new MeterSettings(), aBag, new LVSettingCategory("Meter"));
				return aBag;
			}

			public PropertyBag Bag
			{
				get { return (PropertyBag)propertyGrid.SelectedObject; }
			}
		}

		/// <summary>
		/// Types each text into the dialog and clicks OK, closing the message boxes it shows;
		/// returns how many it showed.
		/// </summary>
		private static int Enter(LVPswdDlg paramDialog, params string[] paramTexts)
		{
			int aMessages = 0;
			// Every 50 ms, closes and counts the message boxes owned by the dialog; MessageBoxForm
			// is Mono's type name for them.
			Timer aCloser = new Timer();
			aCloser.Interval = 50;
			aCloser.Tick += delegate
			{
				foreach (Form aBox in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Owner == paramDialog).ToArray())
				{
					aMessages++;
					aBox.Close();
				}
			};
			// Runs once the dialog is shown and inside its modal loop, so the clicks reach a live
			// dialog and the timer can close what they raise.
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
				// Stopping the timer once ShowDialog returns leaves no closer running for later
				// tests.
				aCloser.Stop();
			}
			return aMessages;
		}

		[Fact]
		public void PasswordDialogRefusesWrongPasswordsAndGivesUpAfterTheThird()
		{
			LVPswdDlg aDialog = new LVPswdDlg("", LVXmlFileSettings.EncryptValue("secret"));
			// The stored password is encrypted. A wrong one, one differing in case and one with a
			// trailing space are each refused with a message, and the third refusal ends the
			// dialog with Abort.
			Assert.Equal(3, Enter(aDialog, "wrong", "Secret", "secret "));
			Assert.False(aDialog.PasswordValid);
			Assert.Equal(DialogResult.Abort, aDialog.DialogResult);

			aDialog = new LVPswdDlg("", LVXmlFileSettings.EncryptValue("secret"));
			// One refusal, then the right password: one message and OK.
			Assert.Equal(1, Enter(aDialog, "wrong", "secret"));
			Assert.True(aDialog.PasswordValid);
			Assert.Equal(DialogResult.OK, aDialog.DialogResult);
		}

		[Fact]
		public void ModuleSelectorGivesItsChoiceAndTheWindowBack()
		{
			LVFunctSelector aSelector = new LVFunctSelector(new[] { LVModule.GetModuleInfo(typeof(MeterPanel)) });
			Assert.Equal(DialogResult.OK, MessageLoop.ClickOver(aSelector, "mOKBtn"));
			Assert.Equal("MeterPanel", aSelector.SelectedFunctionality.Name);
		}

		[Fact]
		public void PrintSelectorGivesItsChoiceAndTheWindowBack()
		{
			LVPrintDocSelector aSelector = new LVPrintDocSelector();
			aSelector.Documents = new string[] { "Schematic", "Settings" };
			((CheckBox)aSelector.Controls.Find("checkBox1", true)[0]).Checked = false;
			Assert.Equal(DialogResult.OK, MessageLoop.ClickOver(aSelector, "mOkButton"));
			Assert.True(aSelector["Schematic"]);
			Assert.False(aSelector["Settings"]);
			Assert.Equal(DialogResult.Cancel, MessageLoop.ClickOver(aSelector, "mCancelButton"));
		}

		[Fact]
		public void SettingsPanelShowsEverySettingOfItsSectionUnderItsOwnName()
		{
			using (MeterPanel aPanel = new MeterPanel())
			{
				Assert.Equal(2, aPanel.Bag.Properties.Count);
				Assert.NotEqual(aPanel.Bag.Properties[0].Name, aPanel.Bag.Properties[1].Name);
			}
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
				// New returns the document's index; the document counts as never saved until
				// SaveAs.
				int aNew = aManager.New(aFile);
				Assert.True(aManager[aNew].NeverBeenSaved);
				aManager.SaveAs(aNew, aPath);
				aManager.Close(aNew);
				Assert.Null(aManager.CurrentFile);

				// Open returns a non-negative index and makes that document current; a missing
				// file gives a negative index.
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
