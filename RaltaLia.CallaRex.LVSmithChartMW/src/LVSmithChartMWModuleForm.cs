/*
 * Extends the Smith chart module form so that, after the base setup, it writes the running
 * assembly's product version and the year taken from its build number into the application
 * settings.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;

using RaltaLia.Instruments.LVSmithChart;


namespace RaltaLia.CallaRex.LVSmithChartMW
{
  public partial class LVSmithChartMWModuleForm : LVSmithChartModuleForm
  {

    public LVSmithChartMWModuleForm(IntPtr hParent)
      : base(hParent)
    {
			InitializeComponent();
		}

		protected override void Initialize()
		{
      base.Initialize();
      FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
      // The build number counts days since 1 January 2000, so build 7305 gives 1 January 2020 and
      // YEAR 2020.
      DateTime buildDateTime = new DateTime(2000, 1, 1).AddDays(fvi.ProductBuildPart);

      // Both casts throw InvalidCastException unless the current app is an LVApp holding
      // LVSmithChartAppSettings.
      LVSmithChartAppSettings Settings = (LVSmithChartAppSettings)((LVApp)LVSmithChart.GetApp()).Settings;
      Settings[LVSmithChartAppSettings.Setting.Version].Value = fvi.ProductVersion;
      Settings[LVSmithChartAppSettings.Setting.ToYear].Value = buildDateTime.Year;
    }
  }
}
