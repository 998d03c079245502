/*
 * Shows a dockable Smith chart (axis, SWR curve and angle cursor on one LVGraphicPanel) and keeps
 * a set of module settings consistent: impedance Z, admittance Y, reflection magnitude,
 * transmission coefficient, SWR, dB and angle. The constructor builds the panel and drawables.
 * Initialize must run afterwards, once the application module exists, to subscribe to the settings
 * and seed the drawables. On any of those settings changing, OnSettingsChanged recomputes the
 * others from it and pushes the results to the curve and cursor. Mouse clicks and drags on the
 * chart write the Angle setting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using System.Diagnostics;

namespace RaltaLia.Instruments.LVSmithChart
{
	public class LVSmithChartGraphic : DockContent, ITranslatableContainer
	{
		private float reflectionAngle;
		private LVGraphicPanel graphicPanel;
		private LVGraphicSmithChartAxis smithChartAxis;
		private LVGraphicSWRCurve swrCurve;
		private LVGraphicSmithChartCursor smithChartCursor;
		/// <summary>
		/// Stays null until Initialize runs; the mouse handlers and all Calculate methods read
		/// settings through it.
		/// </summary>
		private LVSmithChartModule module;
		// Boolean to check if a value really changed
		private bool doSettingChanged = true;

		/// <summary>
		/// Main Constructor
		/// </summary>
		public LVSmithChartGraphic()
		{
			//Required designer variable.
			InitializeComponent();
			
			//Draw the instrument
			InitializeGraphic();		
		}

		/// <summary>
		/// This function is needed for translation
		/// </summary>
		public ResourceManager GetRessMgr()
		{
			// Translations come from the resources of the assembly this class is compiled into.
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Initializes the Smith Chart graphic
		/// </summary>
		public void Initialize()
		{
			
			// Taken from the application singleton, so the LVSmithChart application must already
			// be created when Initialize is called.
			module = LVSmithChart.GetApp().Module;

			// All nine settings share one handler, which branches on the sender's Id to decide
			// which values to derive.
			module.Settings[(int)LVSmithChartSettingsPanel.Setting.RealZ].SettingChanged += 
				new EventHandler(OnSettingsChanged);
			module.Settings[(int)LVSmithChartSettingsPanel.Setting.ImagZ].SettingChanged += 
				new EventHandler(OnSettingsChanged);
			module.Settings[(int)LVSmithChartSettingsPanel.Setting.RealY].SettingChanged += 
				new EventHandler(OnSettingsChanged);
			module.Settings[(int)LVSmithChartSettingsPanel.Setting.Angle].SettingChanged += 
				new EventHandler(OnSettingsChanged);
			module.Settings[(int)LVSmithChartSettingsPanel.Setting.ImagY].SettingChanged += 
				new EventHandler(OnSettingsChanged);
			module.Settings[(int)LVSmithChartSettingsPanel.Setting.dB].SettingChanged += 
				new EventHandler(OnSettingsChanged);
			module.Settings[(int)LVSmithChartSettingsPanel.Setting.SWR].SettingChanged += 
				new EventHandler(OnSettingsChanged);
			module.Settings[(int)LVSmithChartSettingsPanel.Setting.GammaMagn].SettingChanged += 
				new EventHandler(OnSettingsChanged);
			module.Settings[(int)LVSmithChartSettingsPanel.Setting.TransCoef].SettingChanged += 
				new EventHandler(OnSettingsChanged);
			
			// Seeds the drawables from the loaded values; the unboxing casts require each setting
			// to hold a boxed float, not a double or int.
			swrCurve.SWR = (float)module.Settings[(int) LVSmithChartSettingsPanel.Setting.SWR].Value;
			swrCurve.Reactance = (float)module.Settings[(int) LVSmithChartSettingsPanel.Setting.ImagZ].Value;
			swrCurve.Resistance = (float)module.Settings[(int) LVSmithChartSettingsPanel.Setting.RealZ].Value;
			smithChartCursor.Angle = (float)module.Settings[(int) LVSmithChartSettingsPanel.Setting.Angle].Value;
		}

		/// <summary>
		/// Prints the graphic
		/// </summary>
		/// <param name="g">Graphic</param>
		public void Print(Graphics g)
		{
			// Printing is delegated entirely to the panel, which draws the same drawables onto the
			// given Graphics.
			graphicPanel.Print(g);
		}

		/// <summary>
		/// Initializes the drawing of the different graphic objets
		/// </summary>
		private void InitializeGraphic()
		{
			//Initializes the graphic objects
			smithChartAxis = new LVGraphicSmithChartAxis();
			// The curve and cursor are given the same axis object, so their positions follow the
			// axis mapping from chart values to pixels.
			swrCurve = new LVGraphicSWRCurve();
			smithChartCursor = new LVGraphicSmithChartCursor();

			swrCurve.Axis = smithChartAxis;
			smithChartCursor.Axis = smithChartAxis;

			// graphicPanel is created in InitializeComponent, so this method must run after it;
			// zero widths replace the 40 and 24 set there, leaving only the centre panel.
			graphicPanel.SouthPanelWidth = 0;
			graphicPanel.WestPanelWidth = 0;
			graphicPanel.EastPanelWidth = 0;
			graphicPanel.NorthPanelWidth = 0;

			//Adds the grahic objects
			graphicPanel.AddDrawableToPanel(smithChartAxis, RaltaLia.Windows.Forms.Orientation.Center);
			// All three drawables go into the centre panel; the axis is added first.
			graphicPanel.AddDrawableToPanel(swrCurve, RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(smithChartCursor, RaltaLia.Windows.Forms.Orientation.Center);
		}

		/// <summary>
		/// Function automaticaly generated
		/// </summary>
		private void InitializeComponent()
		{
			this.graphicPanel = new RaltaLia.Windows.Forms.LVGraphicPanel();
			this.SuspendLayout();
			// 
			// Gets the file's location 
            //

			this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir()
				 + @"\Festo Didactic\Helps\SmithChartMW0.chm";
			// 
			// graphicPanel
			// 
			this.graphicPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left)
				| AnchorStyles.Right;
			this.graphicPanel.EastPanelcolor = System.Drawing.SystemColors.Control;
			this.graphicPanel.EastPanelWidth = 40;
			this.graphicPanel.Location = new System.Drawing.Point(5, 5);
			this.graphicPanel.MainPanelcolor = System.Drawing.Color.White;
			this.graphicPanel.Name = "graphicPanel";
			this.graphicPanel.NorthPanelcolor = System.Drawing.SystemColors.Control;
			this.graphicPanel.NorthPanelWidth = 24;
			this.graphicPanel.ScalePanel = 1;
			this.graphicPanel.ScrollablePanel = false;
			this.graphicPanel.SelectableCurve = false;
			this.graphicPanel.Size = new System.Drawing.Size(790, 590);
			this.graphicPanel.SouthPanelcolor = System.Drawing.SystemColors.Control;
			this.graphicPanel.SouthPanelWidth = 24;
			this.graphicPanel.TabIndex = 0;
			this.graphicPanel.WestPanelcolor = System.Drawing.SystemColors.Control;
			this.graphicPanel.WestPanelWidth = 40;
			this.graphicPanel.CenterPanelObjMouseUp += new RaltaLia.Windows.Forms.ObjectMouseUp(this.OnCenterPanelObjMouseUp);
			this.graphicPanel.CenterPanelObjMove += new RaltaLia.Windows.Forms.ObjectMove(this.OnCenterPanelObjMove);
			this.graphicPanel.CenterPanelObjMouseDown += new RaltaLia.Windows.Forms.ObjectClick(this.OnCenterPanelObjMouseDown);
			// 
			// this
			// 
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.graphicPanel);
			// Help
			this.HelpFileName = "SmithChartMW0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "html/Display.htm");
			this.HelpKeyword = "html/Display.htm";
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir()
					+ @"\Festo Didactic\Helps\SmithChartMW0.chm";
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;

			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "LVSmithChartGraphic";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// When a setting value has changed, the other values are updated
		/// </summary>
		private void OnSettingsChanged(object sender, EventArgs e)
		{  
			// Setting indices are cast once here so the branches below stay short.
			int nRealZ = (int)LVSmithChartSettingsPanel.Setting.RealZ,
				nImagZ = (int)LVSmithChartSettingsPanel.Setting.ImagZ;

			int nRealY = (int)LVSmithChartSettingsPanel.Setting.RealY, 
				nImagY = (int)LVSmithChartSettingsPanel.Setting.ImagY;

			int nGamma = (int)LVSmithChartSettingsPanel.Setting.GammaMagn, 
				nTrans = (int)LVSmithChartSettingsPanel.Setting.TransCoef;

			int nSWR = (int)LVSmithChartSettingsPanel.Setting.SWR, 
				nDB = (int)LVSmithChartSettingsPanel.Setting.dB;

			int nAngle = (int)LVSmithChartSettingsPanel.Setting.Angle;

			// Initialised because they are passed by ref; if CalculateImpedance fails they stay 0
			// and that is what gets written to RealZ and ImagZ.
			float resistance =0 , reactance=0;

			// Each assignment below raises SettingChanged on the target setting and re-enters this
			// method; the flag makes those nested calls return at once, so only the setting the
			// user changed drives the update.
			if (!this.doSettingChanged) 
				return;
			this.doSettingChanged = false;

			// A value refused by its setting's domain must not leave the chart deaf to the next one
			try
			{
			//Depending on the setting changed, it changes the other values
			switch (((LVSetting)sender).Id)
			{	
				// Admittance entered. Z is derived first because the gamma, SWR and angle
				// calculations read RealZ and ImagZ from the settings, and gamma must precede the
				// transmission coefficient and SWR, and SWR must precede dB. Example: Y = 0.5 + j0
				// gives Z = 2, |Γ| = 3/9 = 0.333, T = 1.333, SWR = 1.333/0.667 = 2, dB = 6.02.
				case (int)LVSmithChartSettingsPanel.Setting.RealY:
				case (int)LVSmithChartSettingsPanel.Setting.ImagY:
					
					module.Settings[nRealZ].Value = this.CalculateResistance();
					module.Settings[nImagZ].Value = this.CalculateReactance();
					module.Settings[nGamma].Value = this.CalculateReflectionCoefficientMag();
					module.Settings[nTrans].Value = this.CalculateTransmissionCoefficient(); 
					module.Settings[nSWR].Value = this.CalculateSWR();
					module.Settings[nDB].Value = this.CalculatedB();
					module.Settings[nAngle].Value = this.CalculateAngle();
					break;
					
				// Impedance entered: Y is the reciprocal of Z, and the rest follows the same order
				// as the admittance branch.
				case (int)LVSmithChartSettingsPanel.Setting.RealZ:
				case (int)LVSmithChartSettingsPanel.Setting.ImagZ:
					
					module.Settings[nRealY].Value = this.CalculateConductance();
					module.Settings[nImagY].Value = this.CalculateSusceptance();
					module.Settings[nGamma].Value = this.CalculateReflectionCoefficientMag();
					module.Settings[nTrans].Value = this.CalculateTransmissionCoefficient(); 
					module.Settings[nSWR].Value = this.CalculateSWR();
					module.Settings[nDB].Value = this.CalculatedB();
					module.Settings[nAngle].Value = this.CalculateAngle();
					break;
					
				// Magnitude entered: T, SWR and dB come straight from gamma, then Z is rebuilt
				// from SWR and the current angle, then Y from Z.
				case (int)LVSmithChartSettingsPanel.Setting.GammaMagn:
					
					module.Settings[nTrans].Value = this.CalculateTransmissionCoefficient();
					module.Settings[nSWR].Value = this.CalculateSWR();
					module.Settings[nDB].Value = this.CalculatedB();
					this.CalculateImpedance(ref resistance, ref reactance);
					module.Settings[nRealZ].Value = resistance;
					module.Settings[nImagZ].Value = reactance;
					module.Settings[nRealY].Value = this.CalculateConductance();
					module.Settings[nImagY].Value = this.CalculateSusceptance();
					module.Settings[nAngle].Value = this.CalculateAngle();
					break;

				// Only the phase moved, so gamma, SWR and dB keep their values and only Z and Y
				// are rebuilt.
				case (int)LVSmithChartSettingsPanel.Setting.Angle:
					
					this.CalculateImpedance(ref resistance, ref reactance);
					module.Settings[nRealZ].Value = resistance;
					module.Settings[nImagZ].Value = reactance;
					module.Settings[nRealY].Value = this.CalculateConductance();
					module.Settings[nImagY].Value = this.CalculateSusceptance();
					break;
					
				// SWR entered: dB follows, Z is rebuilt from SWR and angle, and gamma is then
				// recomputed from that Z.
				case (int) LVSmithChartSettingsPanel.Setting.SWR:

					module.Settings[nDB].Value = this.CalculatedB();
					this.CalculateImpedance(ref resistance, ref reactance);
					module.Settings[nRealZ].Value = resistance;
					module.Settings[nImagZ].Value = reactance;
					module.Settings[nRealY].Value = this.CalculateConductance();
					module.Settings[nImagY].Value = this.CalculateSusceptance();
					module.Settings[nGamma].Value = this.CalculateReflectionCoefficientMag();
					module.Settings[nTrans].Value = this.CalculateTransmissionCoefficient();
					break;
					
				// Inverse of CalculateTransmissionCoefficient (T = 1 + |Γ|). Example: T = 1.5
				// gives |Γ| = 0.5, SWR = 3 and dB = 9.54.
				case (int)LVSmithChartSettingsPanel.Setting.TransCoef:
					
					module.Settings[nGamma].Value = (float)((LVSetting)sender).Value - 1;
					module.Settings[nSWR].Value = this.CalculateSWR();
					module.Settings[nDB].Value = this.CalculatedB();
					this.CalculateImpedance(ref resistance, ref reactance);
					module.Settings[nRealZ].Value = resistance;
					module.Settings[nImagZ].Value = reactance;
					module.Settings[nRealY].Value = this.CalculateConductance();
					module.Settings[nImagY].Value = this.CalculateSusceptance();
					module.Settings[nAngle].Value = this.CalculateAngle();
			      break;
				
				// Inverse of CalculatedB: SWR = 10^(dB/20), so 6.02 dB gives SWR ≈ 2.
				case (int)LVSmithChartSettingsPanel.Setting.dB:

					module.Settings[nSWR].Value = (float)Math.Pow(10, (float)((LVSetting)sender).Value/20) ;
					this.CalculateImpedance(ref resistance, ref reactance);
					module.Settings[nRealZ].Value = resistance;
					module.Settings[nImagZ].Value = reactance;
					module.Settings[nRealY].Value = this.CalculateConductance();
					module.Settings[nImagY].Value = this.CalculateSusceptance();
					module.Settings[nGamma].Value = this.CalculateReflectionCoefficientMag();
					module.Settings[nTrans].Value = this.CalculateTransmissionCoefficient(); 
					module.Settings[nAngle].Value = this.CalculateAngle();
					break;

			}

			// Sets values to Smith chart curves
			swrCurve.Resistance = (float)module.Settings[nRealZ].Value;
			// Read back through the settings, so the drawables show the values the settings
			// actually stored.
			swrCurve.Reactance = (float)module.Settings[nImagZ].Value;
			swrCurve.SWR = (float)module.Settings[nSWR].Value;
			smithChartCursor.Angle = (float)module.Settings[nAngle].Value;
			this.Refresh();
			}
			finally
			{
			this.doSettingChanged = true;
			}
		}

		/// <summary>
		/// It calculates the resistance
		/// </summary>
		private float CalculateResistance()
		{
			// R = G/(G²+B²), the real part of 1/Y. Zero admittance returns 0 rather than dividing
			// by zero. Example: G = 0.5, B = 0.5 gives R = 1.
			float conductance = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.RealY].Value,
				susceptance = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.ImagY].Value;

			if (conductance != 0 || susceptance != 0)
				return (conductance/(conductance*conductance + susceptance*susceptance));
			else
				return 0;
		}

		/// <summary>
		/// It calculates the reactance
		/// </summary>
		private float CalculateReactance()
		{
			// X = −B/(G²+B²), the imaginary part of 1/Y; with G = 0.5 and B = 0.5 this gives X =
			// −1.
			float conductance = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.RealY].Value,
				susceptance = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.ImagY].Value;

			if (conductance != 0 || susceptance !=0)
				return (-susceptance/(conductance*conductance + susceptance*susceptance));	
			else
				return 0;	
		}

		/// <summary>
		/// It calculates the Smith chart conductance
		/// </summary>
		private float CalculateConductance()
		{
			// G = R/(R²+X²); with R = 1 and X = 1 this gives G = 0.5. Zero impedance returns 0.
			float nR = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.RealZ].Value,
					nZ = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.ImagZ].Value;

			if (nR != 0 || nZ != 0)
				return (nR/(nR*nR + nZ*nZ));
			else
				return 0;
		}

		/// <summary>
		/// It calculates the Smith chart susceptance
		/// </summary>
		private float CalculateSusceptance()
		{
			// B = −X/(R²+X²); with R = 1 and X = 1 this gives B = −0.5.
			float nR = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.RealZ].Value,
				nZ = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.ImagZ].Value;

			if (nR != 0 || nZ != 0)
				return (-nZ/(nR*nR + nZ*nZ));	
			else
				return 0;	
		}

		/// <summary>
		/// It calculates the reflection coefficient magnitude
		/// </summary>
		private float CalculateReflectionCoefficientMag()
		{
			float nR = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.RealZ].Value,
				nZ = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.ImagZ].Value;
			
			// Real and imaginary parts of Γ = (z−1)/(z+1) for z = R + jX. With z = 2 the real part
			// is 3/9 and the imaginary part is 0, so |Γ| = 0.333.
			float nRealGammZ = ((nR * nR) + (nZ * nZ) - 1) / (((nR + 1) * (nR + 1)) + nZ * nZ);
			float nImagGammZ = (2 * nZ) / (((nR + 1) * (nR + 1)) + (nZ * nZ));

			float gammaMagnitude = (float)Math.Sqrt(nRealGammZ*nRealGammZ + nImagGammZ*nImagGammZ);
			
			// Side effect: stores Γ's phase in radians; Atan2 resolves the quadrant from the signs
			// of both parts.
			this.reflectionAngle = (float)	Math.Atan2(nImagGammZ, nRealGammZ);

			return gammaMagnitude;
		}

		/// <summary>
		/// It calculates the transmission coefficient 
		/// </summary>
		private float CalculateTransmissionCoefficient()
		{
			// Reads the stored magnitude, so GammaMagn must already be updated when this runs.
			return 1 + ((float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.GammaMagn].Value);
		}
		
		/// <summary>
		/// It calculates the SWR
		/// </summary>
		private float CalculateSWR()
		{
			float nGamma = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.GammaMagn].Value;
			// SWR = (1+|Γ|)/(1−|Γ|); |Γ| = 0.5 gives 3. Exactly 1 returns the fixed large constant
			// instead of dividing by zero.
			return (nGamma != 1) ? (1 + nGamma) / (1 - nGamma) : 10000000000;
		}
		
		/// <summary>
		/// It calculates the dB
		/// </summary>
		private float CalculatedB()
		{
			float nSWR = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.SWR].Value;
			// dB = 20·log10(SWR); SWR 2 gives 6.02. Math.Log returns −∞ for 0 and NaN for negative
			// input, with no exception.
			return (float)(20 * Math.Log(nSWR, 10));
		}

		/// <summary>
		/// It calculates the impedance
		/// </summary>
		private void CalculateImpedance (ref float resistance, ref float reactance)
		{
			// Float arithmetic does not throw, so an exception here comes from reading or unboxing
			// the settings. It is only traced, and the ref outputs keep the values passed in.
			try
			{
				float nSWR = (float)module.Settings[(int) LVSmithChartSettingsPanel.Setting.SWR].Value;
				// Equals (S−1)/(S+1); SWR 3 gives |Γ| = 0.5.
				float nGamma = (2*nSWR/(nSWR+1))-1; // Conversion SWR - gamma
				
				// The Angle setting is in degrees; Sin and Cos need radians.
				float radian = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.Angle].Value*(float)Math.PI/180; 
				float nRealReflect = (float)Math.Cos(radian)*nGamma;
				float nImagReflect  = (float)Math.Sin(radian)*nGamma;
			
				// Real and imaginary parts of z = (1+Γ)/(1−Γ). At angle 0 with |Γ| = 0.5: R =
				// 0.75/0.25 = 3 and X = 0, matching SWR 3.
				resistance = (1 - nRealReflect*nRealReflect - nImagReflect*nImagReflect)/
					((1 - nRealReflect)*(1 - nRealReflect) + (nImagReflect * nImagReflect));
			
				reactance = (2 * nImagReflect)/((1 - nRealReflect)*(1 - nRealReflect) + 
					(nImagReflect * nImagReflect));
			}
			catch (Exception e)
			{
				Trace.WriteLine("LVSmithChartGraphic.CalculateImpedance()" + e.Message);
			}

		}

		/// <summary>
		/// It calculates the angle
		/// </summary>
		private float CalculateAngle()
		{
			float reactance = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.ImagZ].Value,
				resistance = (float)module.Settings[(int)LVSmithChartSettingsPanel.Setting.RealZ].Value;
			// The axis object defines the angle convention, so cursor angles and computed angles
			// share one scale.
			return smithChartAxis.CalculateAngle(reactance,resistance);
		}

		/// <summary>
		/// When the mouses is clicked on the graphic
		/// </summary>
		private void OnCenterPanelObjMouseDown(object sender, int x, int y, RaltaLia.Windows.Forms.LVGraphicDrawable[] obj)
		{
			// The pixel is converted to an angle by the axis. The cursor moves at once, and the
			// value goes into the Angle setting, whose change handler was subscribed in
			// Initialize.
			smithChartCursor.Angle = smithChartAxis.CalculateAngle(new Point(x,y));
			module.Settings[(int)LVSmithChartSettingsPanel.Setting.Angle].Value = smithChartCursor.Angle;
			this.Refresh();
		}
		
		/// <summary>
		/// When the mouses is relached after hvae clicked on the graphic
		/// </summary>
		private void OnCenterPanelObjMouseUp()
		{
		}

		/// <summary>
		/// When the mouse is moved
		/// </summary>
		private void OnCenterPanelObjMove(object sender, int x, int y)
		{
			smithChartCursor.Angle = smithChartAxis.CalculateAngle(new Point(x,y));
			// Same as a click, but on every move event, so dragging sweeps the cursor and the
			// Angle setting continuously.
			module.Settings[(int)LVSmithChartSettingsPanel.Setting.Angle].Value = smithChartCursor.Angle;
			this.Refresh();
		}
	}
}
