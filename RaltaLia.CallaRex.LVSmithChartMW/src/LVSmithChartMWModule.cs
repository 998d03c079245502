/*
 * Starts a Smith chart module process: Main sets the language from the saved "CALLAREX" setting,
 * then builds and initializes the module, wraps it in an LVSmithChart and runs it. The module gets
 * a remoting proxy to the acquisition factory on local port 9145 and hosts an
 * LVSmithChartMWModuleForm as a child control.
 */
using System;
using System.Windows.Forms;

using RaltaLia.Instruments.LVSmithChart;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Localization;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.CallaRex.LVSmithChartMW
{
	public class LVSmithChartMWModule : LVSmithChartModule
	{
		[STAThread]
		static void Main(string[] args)
		{
      LVLanguage.InitializeResourceManager();
      if (LVApp.getLanguageFromFile("CALLAREX") != null)
        LVLanguage.SetLanguage(LVApp.getLanguageFromFile("CALLAREX"));
      LVSmithChart SmithChart;
      // With two or more arguments, args[0] is the acquisition URL and args[1] is the parent
      // window handle, which must be a decimal integer or Convert.ToInt32 throws; otherwise handle
      // zero and the local default URL are used.
      if (args.Length >= 2)
      {
        LVSmithChartMWModule SmithChartModule = new LVSmithChartMWModule((IntPtr)System.Convert.ToInt32(args[1]));
        SmithChartModule.Initialize();
        SmithChart = new LVSmithChart(SmithChartModule, args[0], args[1]);
      }
      else
      {
        LVSmithChartMWModule SmithChartModule= new LVSmithChartMWModule((IntPtr)0);
        SmithChartModule.Initialize();
        SmithChart = new LVSmithChart(SmithChartModule, "tcp://localhost:" + 9145 + "/CallaRexAcq.rem", "");
      }

			SmithChart.run();
		}

		public LVSmithChartMWModule(IntPtr hParent)
			: base(hParent, new LVSmithChartModuleSettings())
		{
      // Activator.GetObject only creates a proxy, so no connection is attempted until the factory
      // is first called.
      mAcqFactory = (IFactory)Activator.GetObject(typeof(IFactory),
                "tcp://localhost:" + 9145.ToString() + "/CallaRexAcq.rem");
    }

    ~LVSmithChartMWModule()
    {
    }

    public override void Dispose()
		{
			base.Dispose();
		}

		public override int Initialize()
		{
      // The form is parented to the window handle given to the constructor.
      moduleForm = new LVSmithChartMWModuleForm(mParentWindow);
      Controls.Add(moduleForm);

      return 0;
    }
  }
}
