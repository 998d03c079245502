/*
 * Base form for instrument modules: it hides the logo and offers virtual hooks through which a
 * subclass fills in setting and data tables by its ref arguments.
 */
namespace RaltaLia.Windows.GuiComponents
{
	public class InstrumentModuleForm : LVModuleForm
	{
		private System.ComponentModel.IContainer components = null;
		
		#region Constructors
		public InstrumentModuleForm()
		{
	    	InitializeComponent();
			LogoVisible = false;
		}
		#endregion
		#region Setting Table Trigger Source
		/// <summary>
		/// The base versions do nothing, so the ref arguments come back unchanged unless a subclass
		/// overrides them.
		/// </summary>
		public virtual void GetTableSetting(ref string instrument, ref string instrumentName, ref System.Collections.ArrayList setting)
		{
		}
		public virtual void GetTableSettingPart2(ref string instrument, ref string instrumentName, ref System.Collections.ArrayList setting)
		{
		}
		#endregion
		#region Setting Table Data
		public virtual void GetTableData(ref System.Collections.ArrayList data)
		{
		}
		public virtual void GetTableDataPart2(ref System.Collections.ArrayList data)
		{
		}
		
		#endregion
		#region Component Designer generated code
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on explicit disposal are the designer's components released, before the base
			// form's own cleanup.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "InstrumentModuleForm";
		}
		#endregion
	}
}
