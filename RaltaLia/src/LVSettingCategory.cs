namespace RaltaLia
{
	/// <summary>
	/// Section of the settings panel a setting is shown in ("App", "Scope", ...). Two categories
	/// of the same name are the same section.
	/// </summary>
	public class LVSettingCategory
	{
		private string mName;

		public LVSettingCategory(string paramName)
		{
			mName = paramName;
		}

		public string Name
		{
			get { return mName; }
		}

		public override bool Equals(object obj)
		{
			LVSettingCategory aOther = obj as LVSettingCategory;
			return aOther != null && aOther.mName == mName;
		}

		public override int GetHashCode()
		{
			return mName == null ? 0 : mName.GetHashCode();
		}
	}
}
