using System;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Combo box that can hold LVTranslatableContent items and redraw their texts after each
	/// language change.
	/// </summary>
	public class LVComboBox : ComboBox
	{
		private bool mTranslateActive;

		public LVComboBox()
		{
		}

		public LVComboBox(LVTranslatableContent[] paramItems)
		{
			AddItems(paramItems);
		}

		public void AddItems(LVTranslatableContent[] paramItems)
		{
			Items.AddRange(paramItems);
		}

		/// <summary>
		/// From now on the items are shown again after each Translate event, once they have taken
		/// their new texts.
		/// </summary>
		public void ActivateOnTranslate()
		{
			if (!mTranslateActive)
				LVLanguage.Translate += new EventHandler(OnTranslate);
			mTranslateActive = true;
		}

		private void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			RefreshItems();
		}

		protected override void Dispose(bool disposing)
		{
			LVLanguage.Translate -= new EventHandler(OnTranslate);
			base.Dispose(disposing);
		}
	}
}
