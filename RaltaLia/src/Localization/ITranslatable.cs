using System;

namespace RaltaLia.Localization
{
	/// <summary>
	/// An object whose texts are rewritten on every LVLanguage.Translate event.
	/// </summary>
	public interface ITranslatable
	{
		/// <summary>
		/// Handler of LVLanguage.Translate; paramEvent is an LVTranslateEventArgs.
		/// </summary>
		void OnTranslate(object paramSender, EventArgs paramEvent);
	}
}
