/*
 * Runs every test against one Smith chart app, created on the first read of Settings. Set writes
 * one setting by its panel enum and Get reads another back after the chart has recomputed it. The
 * app and its values are static, so each test sets all the inputs it depends on. A worked case: z
 * = 1 + j1 gives y = 1/(1 + j) = 0.5 - j0.5 and Γ = (z - 1)/(z + 1) = (1 + 2j)/5. That is |Γ| =
 * 0.4472 at 63.43°, SWR = 1.4472/0.5528 = 2.618 and 20 log10(2.618) = 8.36 dB.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Instruments.LVSmithChart;
using RaltaLia.Windows.Forms;
using Xunit;
using S = RaltaLia.Instruments.LVSmithChart.LVSmithChartSettingsPanel.Setting;

namespace RaltaLia.Tests
{
	/// <summary>
	/// 018's Smith chart: the graphic recomputes every quantity from the one entered, the chart
	/// sets the angle where it is clicked, and the data table gets the chart's values.
	/// </summary>
	[Collection("WinForms")]
	public class SmithChartTests
	{
		private class Module : LVSmithChartModule
		{
			public Module() : base(IntPtr.Zero, new LVSmithChartModuleSettings())
			{
				Controls.Add(new Form());
			}
		}

		/// <summary>
		/// Stays null until Settings is first read. ClickingTheChartSetsTheAngle reads its panel
		/// only after Set has run.
		/// </summary>
		private static LVSmithChartGraphic mGraphic;

		/// <summary>
		/// One Smith chart app for the whole process (it serves its factory on port 9155).
		/// </summary>
		private static LVCommonSettings Settings
		{
			get
			{
				if (mGraphic == null)
				{
					// The app is not kept here; Settings reaches it afterwards through
					// LVSmithChart.GetApp().
					new LVSmithChart(new Module(), "tcp://localhost:9145/CallaRexAcq.rem", "");
					mGraphic = new LVSmithChartGraphic();
					mGraphic.Initialize();
				}
				return LVSmithChart.GetApp().Module.Settings;
			}
		}

		private static void Set(S paramSetting, float paramValue)
		{
			Settings[(int)paramSetting].Value = paramValue;
		}

		private static float Get(S paramSetting)
		{
			return (float)Settings[(int)paramSetting].Value;
		}

		[Fact]
		public void ImpedanceGivesAdmittanceReflectionSwrAndDb()
		{
			Set(S.RealZ, 1f);
			Set(S.ImagZ, 1f);

			Assert.Equal(0.5f, Get(S.RealY), 4);
			Assert.Equal(-0.5f, Get(S.ImagY), 4);
			Assert.Equal(0.4472f, Get(S.GammaMagn), 4);
			Assert.Equal(1.4472f, Get(S.TransCoef), 4);
			Assert.Equal(2.618f, Get(S.SWR), 3);
			Assert.Equal(8.3595f, Get(S.dB), 2);
			Assert.Equal(63.4349f, Get(S.Angle), 3);
		}

		[Fact]
		public void AdmittanceGivesImpedance()
		{
			Set(S.RealY, 0.5f);
			Set(S.ImagY, -0.5f);

			Assert.Equal(1f, Get(S.RealZ), 4);
			Assert.Equal(1f, Get(S.ImagZ), 4);
		}

		[Fact]
		public void SwrAndAngleGiveResistanceAndReactance()
		{
			Set(S.SWR, 3f);
			// Γ = j0.5, so z = (1 + 0.5j)/(1 - 0.5j) = (0.75 + j)/1.25 = 0.6 + j0.8, and 20
			// log10(3) = 9.54 dB.
			Set(S.Angle, 90f);

			Assert.Equal(0.6f, Get(S.RealZ), 4);
			Assert.Equal(0.8f, Get(S.ImagZ), 4);
			Assert.Equal(0.5f, Get(S.GammaMagn), 4);
			Assert.Equal(9.5424f, Get(S.dB), 2);
		}

		[Fact]
		public void DbGivesSwr()
		{
			// SWR = 10^(20/20) = 10, and |Γ| = (10 - 1)/(10 + 1) = 9/11.
			Set(S.dB, 20f);

			Assert.Equal(10f, Get(S.SWR), 3);
			Assert.Equal(9f / 11f, Get(S.GammaMagn), 4);
		}

		[Fact]
		public void PureReactanceReflectsEverything()
		{
			Set(S.RealZ, 0f);
			Set(S.ImagZ, 1f);

			Assert.Equal(1f, Get(S.GammaMagn));
			Assert.Equal(2f, Get(S.TransCoef));
			// With |Γ| = 1, SWR comes out as the cap 1e10, and 20 log10(1e10) = 200 dB.
			Assert.Equal(1e10f, Get(S.SWR));
			Assert.Equal(200f, Get(S.dB), 3);
			Assert.Equal(90f, Get(S.Angle), 3);
		}

		[Fact]
		public void ShortCircuitHasNoAdmittanceAndReflectsEverything()
		{
			Set(S.RealZ, 0f);
			// Z = 0 gives Γ = -1, which sits at 180°. The admittance is expected as 0, not
			// infinite.
			Set(S.ImagZ, 0f);

			Assert.Equal(0f, Get(S.RealY));
			Assert.Equal(0f, Get(S.ImagY));
			Assert.Equal(1f, Get(S.GammaMagn));
			Assert.Equal(180f, Get(S.Angle), 3);
		}

		[Fact]
		public void ChartGoesOnAfterARefusedValue()
		{
			// 1000 dB is in its domain, the SWR it gives (1E+50) is not
			Assert.Throws<ArgumentOutOfRangeException>(() => Set(S.dB, 1000f));

			Set(S.ImagZ, 0f);
			// Γ = (2 - 1)/(2 + 1) = 1/3, so the refused dB left no broken state behind.
			Set(S.RealZ, 2f);
			Assert.Equal(1f / 3f, Get(S.GammaMagn), 4);
		}

		[Fact]
		public void ClickingTheChartSetsTheAngle()
		{
			Set(S.SWR, 3f);
			Control aPanel = mGraphic.Controls[0];
			// The chart is drawn once into a bitmap before the simulated click.
			using (Bitmap aBitmap = new Bitmap(aPanel.Width, aPanel.Height))
			using (Graphics g = Graphics.FromImage(aBitmap))
				((RaltaLia.Windows.Forms.LVGraphicPanel)aPanel).Print(g);
			MethodInfo aMouseDown = aPanel.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
			// Straight above the center of the chart (the panel's borders are 40 wide, 24 high)
			int aX = 40 + (aPanel.Width - 80) / 2, aY = 24 + (aPanel.Height - 48) / 2 - 100;

			aMouseDown.Invoke(aPanel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, aX, aY, 0) });

			// The point straight above the center at SWR 3 gives the same 0.6 + j0.8 as
			// SwrAndAngleGiveResistanceAndReactance. Looser precision allows for pixel rounding.
			Assert.Equal(90f, Get(S.Angle), 0);
			Assert.Equal(0.6f, Get(S.RealZ), 1);
			Assert.Equal(0.8f, Get(S.ImagZ), 1);
		}

		[Fact]
		public void PreviewAfterPrintDrawsThePreviewAndLeavesThePrinterForPrint()
		{
			// The form needs the Smith chart app to exist, so Settings is read first.
			Assert.NotNull(Settings); // the Smith chart app the form belongs to
			using (LVSmithChartModuleForm aForm = new LVSmithChartModuleForm(IntPtr.Zero))
			{
				PrintDocument aDocument = (PrintDocument)typeof(LVSmithChartModuleForm).GetField("printDocument", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aForm);
				// As Mono's print dialog leaves the document after File > Print > OK.
				aDocument.PrintController = new PrintControllerWithStatusDialog(new StandardPrintController());
				MethodInfo aMenu = typeof(LVSmithChartModuleForm).GetMethod("OnMenuItemClick", BindingFlags.NonPublic | BindingFlags.Instance);

				Assert.True(MessageLoop.PreviewDraws(aDocument, delegate { aMenu.Invoke(aForm, new object[] { aForm, new LVModuleMenuEventArgs("File.PrintPreview") }); }));
				// After the preview the document must be back on a non-preview controller, so a
				// later Print goes to the printer.
				Assert.False(aDocument.PrintController.IsPreview);
			}
		}

		[Fact]
		public void DataTableGetsResistanceReactanceSwrAndReflection()
		{
			Set(S.RealZ, 1f);
			Set(S.ImagZ, 1f);
			LVSmithChartModuleForm aForm = new LVSmithChartModuleForm();
			string aInstrument = "", aName = "";
			ArrayList aSetting = new ArrayList(), aData = new ArrayList();

			aForm.GetTableSetting(ref aInstrument, ref aName, ref aSetting);
			aForm.GetTableData(ref aData);

			Assert.Equal(aSetting.Count, aData.Count);
			float[] aValues = new float[aData.Count];
			for (int i = 0; i < aData.Count; i++)
			{
				// The setting and data lists pair up by position, each pair naming the same item.
				Assert.Equal(((LVRecordSetting)aSetting[i]).Item, ((LVRecordData)aData[i]).Item);
				aValues[i] = (float)((LVRecordData)aData[i]).Data;
			}
			// The expected order is resistance, reactance, SWR, then reflection magnitude.
			Assert.Equal(new float[] { 1f, 1f, Get(S.SWR), Get(S.GammaMagn) }, aValues);
		}
	}
}
