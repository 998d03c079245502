/*
 * Checks that LVModularApp.StartApp runs the one module this test app registers. The module must
 * already be current when its Initialize adds a form, and that form must come back as both the
 * module's form and the application context's main form. After Dispose, the app type no longer
 * resolves through LVApp.GetApp.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace RaltaLia.Tests
{
	public class AppTests
	{
		private class TestModule : LVModule, IInitializable
		{
			public LVModule CurrentAtInitialize;

			public int Initialize()
			{
				// Captures the current module during Initialize for the ordering check.
				CurrentAtInitialize = ((TestApp)LVApp.GetApp(typeof(TestApp))).CurrentModule;
				mControls.Add(new Form());
				return 0;
			}

			public override void StartInstrument(Type instrument)
			{
			}

			protected override void InitializeAcq()
			{
			}
		}

		private class TestApp : LVModularApp
		{
			public TestApp()
			{
				mModules.Add(LVModule.GetModuleInfo(typeof(TestModule)));
			}
		}

		[Fact]
		public void StartAppRunsTheRegisteredModuleAndShowsItsForm()
		{
			TestApp app = new TestApp();
			try
			{
				Form mainForm = app.StartApp();
				TestModule module = (TestModule)app.CurrentModule;
				// The module is already current when it builds its forms.
				Assert.Same(module, module.CurrentAtInitialize);
				Assert.Same(module.ModuleForm, mainForm);
				Assert.Same(mainForm, app.ApplicationContext.MainForm);
			}
			finally
			{
				app.Dispose();
			}
			Assert.Null(LVApp.GetApp(typeof(TestApp)));
		}
	}
}
