// The language (LVLanguage, the UI culture) and Windows Forms are shared by the whole process:
// test classes that change them must not run at the same time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// CallaRex serves its acquisition factory before any instrument asks for it; in the one test
// process, an earlier client call would take the "tcp" channel name first, so serve it at start.
[assembly: Xunit.TestFramework("RaltaLia.Tests.ServedFactoryFramework", "RaltaLia.Tests")]

namespace RaltaLia.Tests
{
	public class ServedFactoryFramework : Xunit.Sdk.XunitTestFramework
	{
		public ServedFactoryFramework(Xunit.Abstractions.IMessageSink aSink) : base(aSink)
		{
			new RaltaLia.CallaRex.Acq.LVMWDaiAcqFactory();
		}
	}
}
