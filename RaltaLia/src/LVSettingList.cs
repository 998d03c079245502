using System;
using System.Collections;

namespace RaltaLia
{
	/// <summary>
	/// Settings of an LVCommonSettings, looked up by their Id whatever the order they were added
	/// in. Each added setting's SettingChanged goes to the owner's handler until it is removed.
	/// </summary>
	public class LVSettingList : IEnumerable
	{
		private ArrayList mList = new ArrayList();
		private EventHandler mChangedHandler;

		public LVSettingList(EventHandler paramChangedHandler)
		{
			mChangedHandler = paramChangedHandler;
		}

		public int Count
		{
			get { return mList.Count; }
		}

		/// <summary>
		/// Setting whose Id is paramId; null when none has it.
		/// </summary>
		public LVSetting this[int paramId]
		{
			get
			{
				foreach (LVSetting aSetting in mList)
					if (aSetting.Id == paramId)
						return aSetting;
				return null;
			}
		}

		public void Add(LVSetting paramSetting)
		{
			mList.Add(paramSetting);
			paramSetting.SettingChanged += mChangedHandler;
		}

		public void Remove(LVSetting paramSetting)
		{
			mList.Remove(paramSetting);
			paramSetting.SettingChanged -= mChangedHandler;
		}

		public LVSetting[] ToArray()
		{
			return (LVSetting[])mList.ToArray(typeof(LVSetting));
		}

		public IEnumerator GetEnumerator()
		{
			return mList.GetEnumerator();
		}
	}
}
