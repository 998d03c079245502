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
		private delegate void SetPropertiesDelegate(Control paramControl, Type paramType, string[] paramKeys, string[] paramTexts, string paramProperty, object paramIndex);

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

		/// <summary>
		/// Same, with a text made of paramTexts[0], the text of paramKeys[0], paramTexts[1], the
		/// text of paramKeys[1] and so on (e.g. "" + "Data Table" + " - Document1").
		/// </summary>
		public static void SetPropertyFromResKey(Control paramControl, Type paramType, string[] paramKeys, string[] paramTexts, string paramProperty, object paramIndex)
		{
			if (paramControl.InvokeRequired)
			{
				paramControl.Invoke(new SetPropertiesDelegate(SetPropertyFromResKey), new object[] { paramControl, paramType, paramKeys, paramTexts, paramProperty, paramIndex });
				return;
			}
			string aText = "";
			for (int i = 0; i < Math.Max(paramKeys.Length, paramTexts.Length); i++)
			{
				if (i < paramTexts.Length)
					aText += paramTexts[i];
				if (i < paramKeys.Length)
					aText += LVLanguage.GetText(paramKeys[i], paramType.Assembly);
			}
			PropertyInfo aProperty = paramControl.GetType().GetProperty(paramProperty, typeof(string));
			aProperty.SetValue(paramControl, aText, paramIndex == null ? null : new object[] { paramIndex });
		}
	}
}
