using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.LVScope
{
	/// <summary>
	/// The scope's screen: two traces on a graticule of 10 by 8 divisions, and below it the
	/// volts per division, time per division and the highest and lowest value of each channel.
	/// </summary>
	public class LVScopeGraphicPanel : DockContent, ITranslatableContainer
	{
		protected LVGraphicPanel graphicPanel;
		protected LVGraphicScopeAxis graphicVAxis;
		protected LVGraphicScopeAxis graphicHAxis;
		protected Label labelCh1Desc;
		protected Label labelCh2Desc;
		protected Label labelChEDesc;
		protected Label labelTimeDesc;
		/// <summary>Trace of each channel that is shown (one trace per channel).</summary>
		protected int traceActive;
		private LVGraphicPointCurve[][] curves;
		private LVLanguagePropertyProvider languageProvider;

		public LVScopeGraphicPanel()
		{
			graphicVAxis = new LVGraphicScopeAxis(-4f, 4f, true);
			graphicHAxis = new LVGraphicScopeAxis(-5f, 5f, false);
			curves = new LVGraphicPointCurve[][]
			{
				new LVGraphicPointCurve[] { new LVGraphicPointCurve(graphicVAxis, Color.Yellow) },
				new LVGraphicPointCurve[] { new LVGraphicPointCurve(graphicVAxis, Color.Cyan) }
			};

			graphicPanel = new LVGraphicPanel();
			graphicPanel.Dock = DockStyle.Fill;
			graphicPanel.MainPanelcolor = Color.Black;
			graphicPanel.AddDrawableToPanel(graphicHAxis, RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(graphicVAxis, RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(curves[LVScopeSettings.CHANNEL_A][0], RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(curves[LVScopeSettings.CHANNEL_B][0], RaltaLia.Windows.Forms.Orientation.Center);

			labelCh1Desc = NewLabel("labelCh1Desc", Color.Yellow);
			labelCh2Desc = NewLabel("labelCh2Desc", Color.Cyan);
			labelChEDesc = NewLabel("labelChEDesc", Color.White);
			labelTimeDesc = NewLabel("labelTimeDesc", Color.White);
			FlowLayoutPanel readouts = new FlowLayoutPanel();
			readouts.Dock = DockStyle.Bottom;
			readouts.Height = 44;
			readouts.BackColor = Color.Black;
			readouts.Controls.AddRange(new Control[] { labelCh1Desc, labelCh2Desc, labelTimeDesc, labelChEDesc });

			Controls.Add(graphicPanel);
			Controls.Add(readouts);
			Name = "LVScopeGraphicPanel";
			ClientSize = new Size(520, 400);

			languageProvider = new LVLanguagePropertyProvider();
			languageProvider.SetTranslationID(this, "LKEY_14");
			LVLanguage.LanguagePropertyProviderHashtable[this] = languageProvider;
			OnTranslate(this, EventArgs.Empty);
		}

		#region Public methods
		/// <summary>
		/// Picks the scale that fits each channel's trace; the program defines the choice.
		/// </summary>
		public virtual void DoAutoScale()
		{
		}

		/// <summary>
		/// Shows the first nbrPoints samples of each channel across the screen.
		/// </summary>
		public void SetCurves(float[] ch1, float[] ch2, int nbrPoints)
		{
			SetCurve(curves[LVScopeSettings.CHANNEL_A][traceActive], ch1, nbrPoints);
			SetCurve(curves[LVScopeSettings.CHANNEL_B][traceActive], ch2, nbrPoints);
		}

		/// <summary>
		/// Takes the scales, positions and time base from the settings and redraws.
		/// </summary>
		public void RefreshDisplay(LVCommonSettings settings)
		{
			labelCh1Desc.Text = ChannelText("LKEY_45", settings[LVScopeSettings.SETTING_SCALE_CH_1].Value,
				settings[LVScopeSettings.SETTING_POSITION_CH_1].Value, curves[LVScopeSettings.CHANNEL_A][traceActive]);
			labelCh2Desc.Text = ChannelText("LKEY_46", settings[LVScopeSettings.SETTING_SCALE_CH_2].Value,
				settings[LVScopeSettings.SETTING_POSITION_CH_2].Value, curves[LVScopeSettings.CHANNEL_B][traceActive]);
			object timeBase = settings[(int)LVScopeSettings.Setting.TimeBase].Value;
			labelTimeDesc.Text = LVEnumDescConverter.GetText(timeBase.GetType(), timeBase) + TextOf("LKEY_49");
			labelChEDesc.Text = TextOf("LKEY_30");
			graphicPanel.Invalidate();
		}

		/// <summary>
		/// Colours of channel 1, channel 2, the background and the graticule.
		/// </summary>
		public Color[] GetColors()
		{
			return new Color[] { CurveCh(LVScopeSettings.CHANNEL_A)[0].Color, CurveCh(LVScopeSettings.CHANNEL_B)[0].Color, graphicPanel.MainPanelcolor, graphicVAxis.Color };
		}

		public void SetColors(Color[] colors)
		{
			for (int i = 0; i < 2; i++)
				foreach (LVGraphicPointCurve curve in CurveCh(i))
					curve.Color = colors[i];
			labelCh1Desc.ForeColor = colors[0];
			labelCh2Desc.ForeColor = colors[1];
			graphicVAxis.Color = graphicHAxis.Color = colors[3];
			graphicPanel.MainPanelcolor = colors[2];
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(typeof(LVScopeGraphicPanel).Assembly);
		}
		#endregion

		#region Protected methods
		/// <summary>
		/// Traces of a channel (CHANNEL_A or CHANNEL_B).
		/// </summary>
		protected LVGraphicPointCurve[] CurveCh(int channel)
		{
			return curves[channel];
		}

		/// <summary>
		/// Text of a value in the readouts.
		/// </summary>
		protected virtual string CustomFormatFloat(double value)
		{
			return value.ToString("0.000");
		}
		#endregion

		#region Private methods
		private static Label NewLabel(string name, Color color)
		{
			Label label = new Label();
			label.Name = name;
			label.AutoSize = true;
			label.ForeColor = color;
			label.Font = new Font(FontFamily.GenericMonospace, 9f);
			return label;
		}

		private static void SetCurve(LVGraphicPointCurve curve, float[] samples, int nbrPoints)
		{
			curve.Data.Clear();
			for (int i = 0; samples != null && i < samples.Length && i < nbrPoints; i++)
				curve.Data.Add(samples[i]);
		}

		// "CH1 500 mV/div max 1.23 V min 0.00 V": the scale's own label, then the extremes.
		private string ChannelText(string nameKey, object scale, object position, LVGraphicPointCurve curve)
		{
			curve.VoltsPerDiv = Convert.ToInt32(scale) / 1000f;
			curve.Position = (float)position;
			string text = TextOf(nameKey) + " " + LVEnumDescConverter.GetText(scale.GetType(), scale) + TextOf("LKEY_49");
			if (curve.Data.Count > 0)
			{
				float max = curve.Data[0], min = curve.Data[0];
				foreach (float v in curve.Data)
				{
					max = Math.Max(max, v);
					min = Math.Min(min, v);
				}
				text += "  " + TextOf("LKEY_47") + " " + CustomFormatFloat(max) + " V  " + TextOf("LKEY_48") + " " + CustomFormatFloat(min) + " V";
			}
			return text;
		}

		private static string TextOf(string key)
		{
			string text = LVLanguage.GetText(key, typeof(LVScopeGraphicPanel).Assembly);
			return text == null ? key : text;
		}
		#endregion
	}
}
