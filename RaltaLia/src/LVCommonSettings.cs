using System;
using System.Collections;

namespace RaltaLia
{
	/// <summary>
	/// Base of the settings of every program and module. Derived classes add their settings to
	/// mSettings in their constructor; each is then found by its Id, and every change of one of
	/// them reaches OnSettingsChanged.
	/// </summary>
	public class LVCommonSettings
	{
		/// <summary>
		/// The settings, by Id.
		/// </summary>
		protected LVSettingList mSettings;

		public LVCommonSettings()
		{
			mSettings = new LVSettingList(new EventHandler(OnSettingsChanged));
		}

		#region Indexers
		/// <summary>
		/// Setting whose Id is paramId; null when there is none.
		/// </summary>
		public LVSetting this[int paramId]
		{
			get { return mSettings[paramId]; }
		}

		/// <summary>
		/// Common setting of the module settings.
		/// </summary>
		public LVSetting this[LVModuleSettings.Setting paramSetting]
		{
			get { return mSettings[(int)paramSetting]; }
		}

		/// <summary>
		/// Settings of one section, in the order they were added.
		/// </summary>
		public LVSetting[] this[LVSettingCategory paramCategory]
		{
			get
			{
				ArrayList aList = new ArrayList();
				foreach (LVSetting aSetting in mSettings)
					if (Array.IndexOf(aSetting.Categories, paramCategory) >= 0)
						aList.Add(aSetting);
				return (LVSetting[])aList.ToArray(typeof(LVSetting));
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Gives each setting the value paramPersistor holds for it.
		/// </summary>
		public void Load(IPersistor paramPersistor)
		{
			paramPersistor.Load(mSettings.ToArray());
		}

		/// <summary>
		/// Stores every setting in paramPersistor.
		/// </summary>
		public void Save(IPersistor paramPersistor)
		{
			paramPersistor.Save(mSettings.ToArray());
		}

		/// <summary>
		/// Called, with the setting as sender, each time one of the settings is assigned.
		/// </summary>
		protected virtual void OnSettingsChanged(object sender, EventArgs args)
		{
		}

		/// <summary>
		/// PropertyBag.GetValue handler: the value of the setting shown on e.Property's line.
		/// </summary>
		public void GetValue(object sender, PropertySpecEventArgs e)
		{
			LVSetting aSetting = Find(e.Property);
			if (aSetting != null)
				e.Value = aSetting.Value;
		}

		/// <summary>
		/// PropertyBag.SetValue handler: assigns e.Value to the setting of e.Property's line.
		/// </summary>
		public void SetValue(object sender, PropertySpecEventArgs e)
		{
			LVSetting aSetting = Find(e.Property);
			if (aSetting != null)
				aSetting.Value = e.Value;
		}

		private LVSetting Find(PropertySpec paramSpec)
		{
			foreach (LVSetting aSetting in mSettings)
				if (aSetting.Name == paramSpec.Name && aSetting.Category == paramSpec.Category)
					return aSetting;
			return null;
		}
		#endregion
	}
}
