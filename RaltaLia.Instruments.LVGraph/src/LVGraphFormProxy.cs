using System;
using System.Collections;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVGraph
{
	/// <summary>
	/// The graph window as the data table drives it. Each call is posted to the window's thread
	/// and returns at once, so the data table, which may be inside a call from the graph (Loaded,
	/// Closing), never waits on it.
	/// </summary>
	public class LVGraphFormProxy : MarshalByRefObject, IWindowsFormProxy, IGraphProxy
	{
		private LVGraphForm mForm;

		public LVGraphFormProxy(LVGraphForm form)
		{
			mForm = form;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		private void Post(Delegate method, params object[] args)
		{
			if (!mForm.IsDisposed)
				mForm.BeginInvoke(method, args);
		}

		public Form Owner
		{
			set { Post(new MethodInvoker(delegate { mForm.Owner = value; })); }
		}

		public void Close()
		{
			Post(new MethodInvoker(mForm.Close));
		}

		public object GetRealObject()
		{
			return mForm;
		}

		public void SetLanguage(string language)
		{
			Post(new MethodInvoker(delegate { LVLanguage.SetLanguage(language); }));
		}

		public void ResetSettings()
		{
		}

		public void Show()
		{
			Post(new MethodInvoker(mForm.Show));
		}

		public void Activate()
		{
			Post(new MethodInvoker(mForm.Activate));
		}

		public void AddGraphSetting(ArrayList labels, ArrayList units)
		{
			Post(new MethodInvoker(delegate { mForm.SetGraphSetting(labels, units); }));
		}

		public void AddGraphData(ArrayList data)
		{
			Post(new MethodInvoker(delegate { mForm.SetGraphData(data); }));
		}
	}
}
