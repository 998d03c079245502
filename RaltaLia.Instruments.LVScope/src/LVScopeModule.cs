using System;

using RaltaLia;
using RaltaLia.Acq;

namespace RaltaLia.Instruments.LVScope
{
	/// <summary>
	/// Module of the oscilloscope: its settings, its form and the acquisition the program
	/// defines.
	/// </summary>
	public abstract class LVScopeModule : LVModule, IInitializable
	{
		protected IntPtr mParentWindow;

		protected LVScopeModule(IntPtr hParent, LVScopeSettings settings)
			: base()
		{
			mParentWindow = hParent;
			mSettings = settings;
		}

		/// <summary>
		/// The settings panel of the form, null before the form is shown.
		/// </summary>
		public LVScopeSettingsPanel SettingsForm
		{
			get
			{
				LVScopeModuleForm form = ModuleForm as LVScopeModuleForm;
				return (form != null) ? form.ScopeSettingsPanel : null;
			}
		}

		public virtual void OnSettingsChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Takes the gain (1, 2 or 4) the main program set on a port of the box.
		/// </summary>
		public virtual void SetMWGain(int port, int gain)
		{
		}

		public virtual int Initialize()
		{
			Controls.Add(new LVScopeModuleForm(mParentWindow));
			InitializeAcq();
			return 0;
		}
	}
}
