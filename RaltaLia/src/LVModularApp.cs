using System;
using System.Collections;
using System.Windows.Forms;

namespace RaltaLia
{
	/// <summary>
	/// Program made of modules: its constructor registers the modules (LVModule.GetModuleInfo),
	/// StartApp creates the first one and shows the module's form.
	/// </summary>
	public class LVModularApp : LVApp
	{
		/// <summary>
		/// LVModule.ModuleInfo of the modules the program can run.
		/// </summary>
		protected IList mModules = new ArrayList();
		/// <summary>
		/// The running module.
		/// </summary>
		protected LVModule mCurrentModule;
		/// <summary>
		/// Set to LVQCMode by the -lvqcmode argument.
		/// </summary>
		public ExecutingMode programMode = ExecutingMode.Normal;

		public LVModule CurrentModule
		{
			get { return mCurrentModule; }
		}

		/// <summary>
		/// Creates the first registered module (disposing the one running), initialises it once it
		/// is the current module, and makes the first form of its Controls the main form of the
		/// application context. Returns that form; null when the module gave none.
		/// </summary>
		public virtual Form StartApp()
		{
			if (mCurrentModule != null)
			{
				mCurrentModule.Dispose();
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			mCurrentModule = null;
			if (mModules.Count == 0)
				return null;

			mCurrentModule = (LVModule)Activator.CreateInstance(((LVModule.ModuleInfo)mModules[0]).ModuleType);
			if (mCurrentModule is IInitializable)
				((IInitializable)mCurrentModule).Initialize();

			foreach (Control aControl in mCurrentModule.Controls)
			{
				if (aControl is Form)
				{
					mMainForm = (Form)aControl;
					if (ApplicationContext != null)
					{
						ApplicationContext.MainForm = mMainForm;
						ApplicationContext.MainForm.Show();
					}
					else
						ApplicationContext = new ApplicationContext(mMainForm);
					return mMainForm;
				}
			}
			return null;
		}

		/// <summary>
		/// Disposes the running module, then takes the program out of the registry.
		/// </summary>
		public override void Dispose()
		{
			if (mCurrentModule != null)
				mCurrentModule.Dispose();
			mCurrentModule = null;
			base.Dispose();
		}
	}
}
