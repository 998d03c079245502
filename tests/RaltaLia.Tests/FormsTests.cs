/*
 * Exercises the table windows and the menu and language helpers of RaltaLia.Windows.Forms. A
 * matrix saved by TableForm, with its save dialog answered by a timer, is read back by
 * ByteTableForm. ByteTableForm's cells and row addresses are checked in base 16 and base 10. An
 * LVModuleMenu must report the id of a clicked item. A form's button and menu item must take their
 * texts from a per-language resource table when the form's language changes.
 */
using System;
using System.Collections;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Windows.IO;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// 004's controls and 005's table windows. Windows Forms tests share one collection so that
	/// they never run at the same time.
	/// </summary>
	[Collection("WinForms")]
	public class FormsTests
	{
		/// <summary>
		/// Exposes SaveAsMat so the test can save without going through a menu.
		/// </summary>
		private class SavingTableForm : TableForm
		{
			public void Save(string paramFile) { SaveAsMat(paramFile); }
		}

		/// <summary>
		/// Answers OK to the next SaveMatrixForm that opens.
		/// </summary>
		private static Timer AnswerSaveDialog()
		{
			// Polls every 100 ms on the UI thread, so it runs inside the save dialog's modal loop;
			// it stops before answering, so only one dialog is answered.
			Timer aTimer = new Timer();
			aTimer.Interval = 100;
			aTimer.Tick += delegate
			{
				Form aDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is SaveMatrixForm && f.Visible);
				if (aDialog != null)
				{
					aTimer.Stop();
					// Setting DialogResult on a modal form closes it with that result.
					aDialog.DialogResult = DialogResult.OK;
				}
			};
			aTimer.Start();
			return aTimer;
		}

		[Fact]
		public void MatFileSavedByTableFormOpensInByteTableForm()
		{
			string aFile = Path.Combine(Path.GetTempPath(), "forms-" + Guid.NewGuid().ToString("N") + ".mat");
			try
			{
				using (SavingTableForm aTableForm = new SavingTableForm())
				using (ByteTableForm aByteForm = new ByteTableForm())
				{
					// One row of four doubles, each in 0..255, so they must come back unchanged as
					// bytes.
					aTableForm.StoreData(new ArrayList { new ArrayList { 1.0, 2.0, 200.0, 0.0 } });
					// Disposing the timer after the save stops it even if no dialog appeared.
					using (AnswerSaveDialog())
						aTableForm.Save(aFile);

					bool aOpened = false;
					aByteForm.OpenFile += delegate { aOpened = true; };
					// OpenAsMat is not public, so it is called by reflection; it must raise
					// OpenFile and fill OpenedData.
					typeof(ByteTableForm).GetMethod("OpenAsMat", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(aByteForm, new object[] { aFile });

					Assert.True(aOpened);
					Assert.Equal(new byte[] { 1, 2, 200, 0 }, aByteForm.OpenedData);
				}
			}
			finally
			{
				File.Delete(aFile);
			}
		}

		[Fact]
		public void ByteTableFormShowsRowInBase16ThenBase10()
		{
			using (ByteTableForm aForm = new ByteTableForm())
			{
				// Base 16 pads to two digits, so 255, 16 and 1 give FF, 10 and 01; base 10 pads to
				// three, giving 255, 016 and 001.
				aForm.StoreData(new int[] { 255, 16, 1 });
				Assert.Equal(new object[] { "FF", "10", "01" }, ((ArrayList)aForm.Table.Data[0]).ToArray());

				((RadioButton)aForm.Controls["radioButton10"]).Checked = true;

				Assert.Equal(ByteTableForm.BaseMode.Base10, aForm.DisplayBase);
				Assert.Equal(new object[] { "255", "016", "001" }, ((ArrayList)aForm.Table.Data[0]).ToArray());
				Assert.Contains(aForm.Table.Controls.Cast<Control>(), c => c is TextBox && c.Text == "255");
			}
		}

		[Fact]
		public void ByteTableFormShowsRowAddressesWholeInBase16AndBase10()
		{
			using (ByteTableForm aForm = new ByteTableForm())
			{
				// 0x4000 is 16384, so the first row's address label must widen from four to five
				// characters without being cut.
				aForm.Table.FirstIndex = 0x4000;
				aForm.StoreData(new int[2]);
				Assert.Contains(aForm.Table.Controls.OfType<Label>(), l => l.Text == "4000" && l.Width >= l.PreferredWidth);

				((RadioButton)aForm.Controls["radioButton10"]).Checked = true;

				Assert.Contains(aForm.Table.Controls.OfType<Label>(), l => l.Text == "16384" && l.Width >= l.PreferredWidth);
			}
		}

		[Fact]
		public void MenuItemClickReachesFormWithItemId()
		{
			using (LVForm aForm = new LVForm())
			{
				LVIdPropertyProvider aIds = new LVIdPropertyProvider();
				LVModuleMenu aMenu = new LVModuleMenu();
				MenuItem aFile = new MenuItem("File");
				MenuItem aClose = new MenuItem("Close");
				aFile.MenuItems.Add(aClose);
				aMenu.MenuItems.Add(aFile);
				aIds.SetId(aFile, "File");
				aIds.SetId(aClose, "File.Close");
				// The provider maps each menu item to its id; ItemClick reports the clicked item's
				// id in LVModuleMenuEventArgs.
				aMenu.IdProvider = aIds;
				aForm.Menu = aMenu;
				string aId = null;
				aMenu.ItemClick += delegate(object sender, EventArgs e) { aId = ((LVModuleMenuEventArgs)e).Id; };

				aClose.PerformClick();

				Assert.Equal("File.Close", aId);
			}
		}

		/// <summary>
		/// A table of texts per language, as the Strings tables are.
		/// </summary>
		private class TwoLanguageTable : ResourceManager
		{
			public override string GetString(string name, CultureInfo culture)
			{
				// A null culture falls back to the current UI culture; any key other than the two
				// returns null.
				bool aFrench = (culture ?? CultureInfo.CurrentUICulture).TwoLetterISOLanguageName == "fr";
				switch (name)
				{
					case "LKEY_1": return aFrench ? "Annuler" : "Cancel";
					case "LKEY_2": return aFrench ? "Fichier" : "File";
					default: return null;
				}
			}
		}

		private class TranslatedForm : LVForm, ITranslatableContainer
		{
			public LVButton mButton = new LVButton();
			public MenuItem mItem = new MenuItem("?");
			public LVLanguagePropertyProvider mProvider = new LVLanguagePropertyProvider();
			private ResourceManager mTable = new TwoLanguageTable();

			public TranslatedForm()
			{
				Controls.Add(mButton);
				Menu = new MainMenu(new MenuItem[] { mItem });
				mProvider.SetTranslationID(mButton, "LKEY_1");
				mProvider.SetTranslationID(mItem, "LKEY_2");
				// Registers the provider in LVLanguage's static table under this form.
				LVLanguage.LanguagePropertyProviderHashtable.Add(this, mProvider);
			}

			public ResourceManager GetRessMgr() { return mTable; }
		}

		[Fact]
		public void FormControlsTakeTextsOfChosenLanguage()
		{
			// The UI culture is process-wide, so it is restored afterwards for the tests that
			// follow.
			string aBefore = CultureInfo.CurrentUICulture.Name;
			try
			{
				using (TranslatedForm aForm = new TranslatedForm())
				{
					aForm.SetLanguage("fr");
					Assert.Equal("Annuler", aForm.mButton.Text);
					Assert.Equal("Fichier", aForm.mItem.Text);

					aForm.SetLanguage("en");
					Assert.Equal("Cancel", aForm.mButton.Text);
					Assert.Equal("File", aForm.mItem.Text);
				}
			}
			finally
			{
				LVLanguage.SetLanguage(aBefore);
			}
		}
	}
}
