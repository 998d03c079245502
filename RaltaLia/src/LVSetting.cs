using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using RaltaLia.Localization;

namespace RaltaLia
{
	/// <summary>
	/// One setting of a program or module: a value under a fixed Id, checked by its validaters,
	/// and shown in the settings panel under a translated name and category. Every assignment of
	/// Value raises SettingChanged, even when the value is the same.
	/// </summary>
	public class LVSetting
	{
		#region Fields
		private object mValue;
		private int mId;
		private string mNameKey;
		private string mCategoryKey;
		private string mDescription;
		private Type mType;
		private LVSettingCategory[] mCategories;
		private IValidater[] mValidaters;
		private string mTypeConverter;
		private string mNameAdd = "";
		private object mTag;
		/// <summary>
		/// Assembly that created the setting; its Strings table holds the name and category keys.
		/// </summary>
		private Assembly mAssembly;
		#endregion

		#region Constructors
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LVSetting(object paramValue, int paramId, Type paramType, params IValidater[] paramValidaters)
		{
			Init(Assembly.GetCallingAssembly(), paramValue, paramId, null, null, null, paramType, null, paramValidaters, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LVSetting(object paramValue, int paramId, string paramNameKey, string paramCategoryKey, string paramDescription,
			Type paramType, LVSettingCategory[] paramCategories, params IValidater[] paramValidaters)
		{
			Init(Assembly.GetCallingAssembly(), paramValue, paramId, paramNameKey, paramCategoryKey, paramDescription, paramType, paramCategories, paramValidaters, null);
		}

		/// <summary>
		/// paramPersistors is accepted for the callers' shape; settings are persisted through
		/// LVCommonSettings.Load/Save.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LVSetting(object paramValue, int paramId, string paramNameKey, string paramCategoryKey, string paramDescription,
			Type paramType, LVSettingCategory[] paramCategories, IPersistor[] paramPersistors, IValidater[] paramValidaters)
		{
			Init(Assembly.GetCallingAssembly(), paramValue, paramId, paramNameKey, paramCategoryKey, paramDescription, paramType, paramCategories, paramValidaters, null);
		}

		/// <summary>
		/// paramTypeConverter is the assembly-qualified name of the TypeConverter the settings
		/// panel edits the value with.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LVSetting(object paramValue, int paramId, string paramNameKey, string paramCategoryKey, string paramDescription,
			Type paramType, LVSettingCategory[] paramCategories, IValidater paramTypeValidater, IValidater paramDomainValidater,
			string paramTypeConverter)
		{
			Init(Assembly.GetCallingAssembly(), paramValue, paramId, paramNameKey, paramCategoryKey, paramDescription, paramType, paramCategories,
				new IValidater[] { paramTypeValidater, paramDomainValidater }, paramTypeConverter);
		}

		/// <summary>
		/// Used by derived settings, which pass the assembly of their own caller.
		/// </summary>
		protected LVSetting(Assembly paramAssembly, object paramValue, int paramId, string paramNameKey, string paramCategoryKey,
			string paramDescription, Type paramType, LVSettingCategory[] paramCategories, string paramTypeConverter)
		{
			Init(paramAssembly, paramValue, paramId, paramNameKey, paramCategoryKey, paramDescription, paramType, paramCategories, null, paramTypeConverter);
		}

		private void Init(Assembly paramAssembly, object paramValue, int paramId, string paramNameKey, string paramCategoryKey,
			string paramDescription, Type paramType, LVSettingCategory[] paramCategories, IValidater[] paramValidaters,
			string paramTypeConverter)
		{
			mAssembly = paramAssembly;
			mValue = paramValue;
			mId = paramId;
			mNameKey = paramNameKey;
			mCategoryKey = paramCategoryKey;
			mDescription = paramDescription;
			mType = paramType;
			mCategories = paramCategories == null ? new LVSettingCategory[0] : paramCategories;
			mValidaters = paramValidaters == null ? new IValidater[0] : paramValidaters;
			mTypeConverter = paramTypeConverter;
		}
		#endregion

		/// <summary>
		/// Raised, with the setting as sender, each time Value is assigned.
		/// </summary>
		public event EventHandler SettingChanged;

		#region Properties
		public int Id
		{
			get { return mId; }
		}

		/// <summary>
		/// The value; a new value is checked by every validater (which throw when they refuse it)
		/// before it is taken, then SettingChanged is raised.
		/// </summary>
		public object Value
		{
			get { return mValue; }
			set
			{
				Validate(value);
				mValue = value;
				EventHandler aChanged = SettingChanged;
				if (aChanged != null)
					aChanged(this, EventArgs.Empty);
			}
		}

		public object Tag
		{
			get { return mTag; }
			set { mTag = value; }
		}

		/// <summary>
		/// Translated name shown in the settings panel, followed by NameAdd.
		/// </summary>
		public string Name
		{
			get { return Translate(mNameKey) + mNameAdd; }
		}

		/// <summary>
		/// Text added to the name so that two settings of one panel never share a name.
		/// </summary>
		public string NameAdd
		{
			get { return mNameAdd; }
			set { mNameAdd = value; }
		}

		/// <summary>
		/// Translated group of the settings panel the setting is shown in.
		/// </summary>
		public string Category
		{
			get { return Translate(mCategoryKey); }
		}

		/// <summary>
		/// Sections (LVSettingCategory) the setting belongs to.
		/// </summary>
		public LVSettingCategory[] Categories
		{
			get { return mCategories; }
		}

		/// <summary>
		/// Lowest value the setting's domain validater accepts.
		/// </summary>
		public float Bottom
		{
			get { return DomainValidater.Bottom; }
			set { DomainValidater.Bottom = value; }
		}

		/// <summary>
		/// Highest value the setting's domain validater accepts.
		/// </summary>
		public float Up
		{
			get { return DomainValidater.Up; }
			set { DomainValidater.Up = value; }
		}

		/// <summary>
		/// Description of the setting in the settings panel, built from the current name.
		/// </summary>
		public PropertySpec PropertySpec
		{
			get
			{
				return new PropertySpec(Name, SpecType, Category, Translate(mDescription), mValue, null, SpecTypeConverter);
			}
		}

		/// <summary>
		/// Type the settings panel edits.
		/// </summary>
		protected virtual Type SpecType
		{
			get { return mType != null ? mType : (mValue != null ? mValue.GetType() : typeof(object)); }
		}

		/// <summary>
		/// Assembly-qualified name of the TypeConverter of the settings panel; null for the
		/// type's own.
		/// </summary>
		protected virtual string SpecTypeConverter
		{
			get { return mTypeConverter; }
		}

		private LVDomainValidater DomainValidater
		{
			get
			{
				foreach (IValidater aValidater in mValidaters)
					if (aValidater is LVDomainValidater)
						return (LVDomainValidater)aValidater;
				throw new InvalidOperationException("Setting " + mId + " has no domain.");
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Takes the setting out of every section, so no settings panel shows it.
		/// </summary>
		public void ClearCategories()
		{
			mCategories = new LVSettingCategory[0];
		}

		/// <summary>
		/// Throws when a validater refuses paramValue.
		/// </summary>
		public void Validate(object paramValue)
		{
			foreach (IValidater aValidater in mValidaters)
				if (aValidater != null)
					aValidater.Validate(paramValue);
		}

		/// <summary>
		/// Gives back a stored value: it is checked like Value but raises no SettingChanged.
		/// </summary>
		internal void Restore(object paramValue)
		{
			Validate(paramValue);
			mValue = paramValue;
		}

		/// <summary>
		/// Makes the setting's line of paramBag read-only or writable.
		/// </summary>
		public static void SetStateSetting(PropertyBag paramBag, bool paramReadOnly, LVSetting paramSetting)
		{
			string aName = paramSetting.Name;
			string aCategory = paramSetting.Category;
			for (int i = 0; i < paramBag.Properties.Count; i++)
			{
				if (paramBag.Properties[i].Name == aName && paramBag.Properties[i].Category == aCategory)
					paramBag.Properties[i].Attributes = new Attribute[] { paramReadOnly ? ReadOnlyAttribute.Yes : ReadOnlyAttribute.No };
			}
		}

		/// <summary>
		/// Text of paramKey in the Strings table of the assembly that created the setting; the
		/// key itself when the table lacks it.
		/// </summary>
		protected string Translate(string paramKey)
		{
			if (paramKey == null || paramKey == "")
				return "";
			string aText = LVLanguage.GetText(paramKey, mAssembly);
			return aText == null ? paramKey : aText;
		}
		#endregion
	}
}
