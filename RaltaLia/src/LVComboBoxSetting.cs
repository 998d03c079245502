using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace RaltaLia
{
	/// <summary>
	/// Setting whose value is one member of an enum; the settings panel shows it as a list of the
	/// members' translated [Description] keys.
	/// </summary>
	public class LVComboBoxSetting : LVSetting
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LVComboBoxSetting(object paramValue, int paramId, string paramNameKey, string paramCategoryKey,
			string paramDescription, Type paramEnumType, LVSettingCategory[] paramCategories)
			: base(Assembly.GetCallingAssembly(), paramValue, paramId, paramNameKey, paramCategoryKey, paramDescription,
				paramEnumType, paramCategories, typeof(LVEnumDescConverter).AssemblyQualifiedName)
		{
		}
	}
}
