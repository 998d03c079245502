using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Instruments.LVAmVoltmeter;


namespace RaltaLia.CallaRex.LVAmVoltmeterMW
{
	/// <summary>
	/// Summary description for LVAmVoltmeterMWModuleForm.
	/// </summary>
	public class LVAmVoltmeterMWModuleForm : LVAmVoltmeterModuleForm
	{


		private System.ComponentModel.IContainer components;

		public LVAmVoltmeterMWModuleForm(IntPtr hParent) : base(hParent)
		{

			//
			// Required designer variables.
			//
			InitializeComponent();
		}
		#region Methods
		protected override void Initialize()
		{
			//Do the base initilization
			base.Initialize ();

			FileVersionInfo version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			// Assumes the build part counts days since 1 Jan 2000. For example, 7000 lands in
			// 2019. Only the year is kept.
			DateTime buildDate = new DateTime(2000, 1, 1).AddDays(version.ProductBuildPart);
			
			//Update the AboutDialog version & date.
			LVAmVoltmeterAppSettings settings = (LVAmVoltmeterAppSettings)((LVApp)LVAmVoltmeter.GetApp()).Settings;
			settings[LVAmVoltmeterAppSettings.Setting.Version].Value = version.ProductVersion;
			settings[LVAmVoltmeterAppSettings.Setting.Date].Value = buildDate.Year;

            
		}
		#endregion Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is false (finalizer path), managed components are not touched.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
