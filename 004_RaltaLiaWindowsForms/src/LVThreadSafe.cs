using System;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Calls on controls from any thread: each call runs on the thread that owns the control.
	/// </summary>
	public class LVThreadSafe
	{
		private delegate void SetPropertyDelegate(Control paramControl, Type paramType, string paramKey, string paramProperty, object paramIndex);

		public static void Refresh(Control paramControl)
		{
			if (paramControl.InvokeRequired)
				paramControl.Invoke(new MethodInvoker(paramControl.Refresh));
			else
				paramControl.Refresh();
		}

		/// <summary>
		/// Sets a property (e.g. "Text") of the control to the text of paramKey, taken from the
		/// table of the assembly that holds paramType. paramIndex is the index of an indexed
		/// property, null for a plain one.
		/// </summary>
		public static void SetPropertyFromResKey(Control paramControl, Type paramType, string paramKey, string paramProperty, object paramIndex)
		{
			if (paramControl.InvokeRequired)
			{
				paramControl.Invoke(new SetPropertyDelegate(SetPropertyFromResKey), new object[] { paramControl, paramType, paramKey, paramProperty, paramIndex });
				return;
			}
			string aText = LVLanguage.GetText(paramKey, paramType.Assembly);
			PropertyInfo aProperty = paramControl.GetType().GetProperty(paramProperty, typeof(string));
			aProperty.SetValue(paramControl, aText, paramIndex == null ? null : new object[] { paramIndex });
		}
	}
}
