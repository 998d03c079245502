/*
 * Builds a column of colour buttons plus OK, with each button painted in the colour it edits. A
 * click opens a ColorDialog on that colour and writes the pick into the array from the display's
 * GetColors. The array then goes back to the display through SetColors, and both the display and
 * the buttons are repainted.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVScope
{
	/// <summary>
	/// Colours of the display: each button picks the colour of channel 1, channel 2, the
	/// background or the graticule, applied at once.
	/// </summary>
	public class LVScopeColorSettingsForm : LVForm, ITranslatableContainer
	{
		/// <summary>
		/// The order must match GetColors and SetColors: indices 0 and 1 are the channels, 2 the
		/// background and 3 the graticule.
		/// </summary>
		private static readonly string[] KEYS = { "LKEY_16", "LKEY_17", "LKEY_18", "LKEY_19" };

		private LVScopeGraphicPanel mGraphicPanel;
		private Button[] mButtons = new Button[KEYS.Length];
		private LVLanguagePropertyProvider languageProvider = new LVLanguagePropertyProvider();

		public LVScopeColorSettingsForm(LVScopeGraphicPanel graphicPanel)
		{
			mGraphicPanel = graphicPanel;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Fill;
			buttons.FlowDirection = FlowDirection.TopDown;
			for (int i = 0; i < KEYS.Length; i++)
			{
				mButtons[i] = new Button();
				mButtons[i].Name = "buttonColor" + i;
				mButtons[i].Width = 200;
				// The index travels in Tag, so one click handler serves every button.
				mButtons[i].Tag = i;
				mButtons[i].Click += new EventHandler(OnColorClick);
				languageProvider.SetTranslationID(mButtons[i], KEYS[i]);
				buttons.Controls.Add(mButtons[i]);
			}
			Button ok = new Button();
			ok.DialogResult = DialogResult.OK;
			languageProvider.SetTranslationID(ok, "LKEY_20");
			buttons.Controls.Add(ok);
			Controls.Add(buttons);
			AcceptButton = ok;
			ClientSize = new Size(215, 160);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "LVScopeColorSettingsForm";
			languageProvider.SetTranslationID(this, "LKEY_15");
			LVLanguage.LanguagePropertyProviderHashtable[this] = languageProvider;
			OnTranslate(this, EventArgs.Empty);
			ShowColors();
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		private void ShowColors()
		{
			Color[] colors = mGraphicPanel.GetColors();
			for (int i = 0; i < mButtons.Length; i++)
			{
				mButtons[i].BackColor = colors[i];
				// This keeps the text readable: navy (0,0,128) has brightness 64/255, about 0.25,
				// so its label turns white.
				mButtons[i].ForeColor = (colors[i].GetBrightness() < 0.5f) ? Color.White : Color.Black;
			}
		}

		private void OnColorClick(object sender, EventArgs e)
		{
			int index = (int)((Button)sender).Tag;
			// GetColors returns a new array, so the change only takes effect through SetColors
			// below.
			Color[] colors = mGraphicPanel.GetColors();
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = colors[index];
				// Cancel returns before SetColors, leaving every colour as it was.
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				colors[index] = dialog.Color;
			}
			mGraphicPanel.SetColors(colors);
			// Invalidate(true) also repaints child controls, so the graphic panel inside redraws
			// with the new colours.
			mGraphicPanel.Invalidate(true);
			ShowColors();
		}
	}
}
