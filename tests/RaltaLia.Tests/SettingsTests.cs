/*
 * Checks LVCommonSettings through a subclass that registers four settings with ids added out of
 * order and records the id of each change notification. The tests look settings up by id, count
 * notifications for repeated assignments, check that a domain validator refuses a value without
 * changing it or notifying, and save and reload values through the XML persistor. Each test builds
 * its own TestSettings, so Changed always starts empty.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;

namespace RaltaLia.Tests
{
	public class SettingsTests
	{
		/// <summary>
		/// An enum-typed setting, so the round trip covers enums as well as strings, string arrays
		/// and floats.
		/// </summary>
		private enum Baud { B9600, B19200 }

		private class TestSettings : LVCommonSettings
		{
			/// <summary>
			/// Ids in notification order. Duplicates are kept, so two assignments to one setting
			/// show as two entries.
			/// </summary>
			public ArrayList Changed = new ArrayList();

			public TestSettings()
			{
				// Ids added out of order, as CallaRexSettings does (Language before Connected).
				mSettings.Add(new LVSetting("en", 2, typeof(string)));
				mSettings.Add(new LVSetting(Baud.B19200, 0, typeof(Baud)));
				mSettings.Add(new LVSetting(new string[] { "COM1" }, 1, typeof(string[])));
				// Id 3 is bounded to 0.5 to 1.0; the tests assign 1.5 to be refused and 0.5 to hit
				// the lower bound.
				mSettings.Add(new LVSetting(1.0f, 3, typeof(float), new LVTypeValidater(typeof(float)), new LVDomainValidater(0.5f, 1.0f)));
			}

			protected override void OnSettingsChanged(object sender, EventArgs args)
			{
				Changed.Add(((LVSetting)sender).Id);
			}
		}

		[Fact]
		public void SettingIsFoundByIdWhateverTheOrderOfAdding()
		{
			TestSettings settings = new TestSettings();
			// settings[0] is the second setting added, so the indexer must resolve by Id, not by
			// position.
			Assert.Equal(Baud.B19200, settings[0].Value);
			Assert.Equal("en", settings[2].Value);
			Assert.Equal(3, settings[3].Id);
		}

		[Fact]
		public void EveryAssignmentReachesOnSettingsChanged()
		{
			TestSettings settings = new TestSettings();
			settings[2].Value = "fr";
			// The same value again still counts: the instruments re-send unchanged settings.
			settings[2].Value = "fr";
			Assert.Equal(new object[] { 2, 2 }, settings.Changed.ToArray());
		}

		[Fact]
		public void DomainValidaterRefusesAValueOutOfRange()
		{
			TestSettings settings = new TestSettings();
			Assert.ThrowsAny<ArgumentException>(() => settings[3].Value = 1.5f);
			Assert.Equal(1.0f, settings[3].Value);
			// A refused value raises no notification.
			Assert.Empty(settings.Changed);
			settings[3].Value = 0.5f;
			Assert.Equal(0.5f, settings[3].Value);
		}

		[Fact]
		public void SettingsAreSavedAndLoadedBackThroughTheXmlPersistor()
		{
			// The "N" format gives 32 hex digits without hyphens, so each run writes and reads its
			// own file.
			string name = "RaltaLiaTests" + Guid.NewGuid().ToString("N");
			try
			{
				TestSettings saved = new TestSettings();
				saved[0].Value = Baud.B9600;
				saved[1].Value = new string[] { "COM3", "COM4" };
				saved[3].Value = 0.75f;
				saved.Save(new LVXmlSettingsPersistor(name));

				TestSettings loaded = new TestSettings();
				loaded.Load(new LVXmlSettingsPersistor(name));
				Assert.Equal(Baud.B9600, loaded[0].Value);
				Assert.Equal(new string[] { "COM3", "COM4" }, loaded[1].Value);
				// Id 2 was never changed; its default must come back as it was.
				Assert.Equal("en", loaded[2].Value);
				Assert.Equal(0.75f, loaded[3].Value);
			}
			finally
			{
				File.Delete(Path.Combine(LVXmlSettingsPersistor.Folder, name + ".xml"));
			}
		}
	}
}
