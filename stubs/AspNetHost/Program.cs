// Stand-in for xsp4, Mono's small ASP.NET web server. Debian's mono-xsp4 (4.2) does not start on
// Mono 6.8 (TypeLoadException: Mono.Security.Protocol.Tls.PrivateKeySelectionCallback), so this
// front end takes its place: an HttpListener on localhost hands each request to Mono's own ASP.NET
// runtime (System.Web HttpRuntime), which compiles and runs the pages of the application folder.
// Usage, as xsp4: mono AspNetHost.exe --port <port> --root <application folder>; it runs until
// stopped. It must sit in the application's bin/ folder, where ASP.NET loads it.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace AspNetHost
{
	public class Program : MarshalByRefObject
	{
		public static void Main(string[] args)
		{
			int aPort = 9200;
			string aRoot = ".";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port")
					aPort = int.Parse(args[i + 1]);
				else if (args[i] == "--root")
					aRoot = args[i + 1];
			}

			Program aApplication = (Program)ApplicationHost.CreateApplicationHost(typeof(Program), "/", Path.GetFullPath(aRoot));
			HttpListener aListener = new HttpListener();
			aListener.Prefixes.Add("http://localhost:" + aPort + "/");
			aListener.Start();
			Console.WriteLine("Serving {0} on http://localhost:{1}/", Path.GetFullPath(aRoot), aPort);
			while (true)
			{
				HttpListenerContext aContext = aListener.GetContext();
				int aStatus;
				byte[] aBody = Encoding.UTF8.GetBytes(aApplication.Process(aContext.Request.Url.AbsolutePath.TrimStart('/'),
					aContext.Request.Url.Query.TrimStart('?'), out aStatus));
				aContext.Response.StatusCode = aStatus;
				aContext.Response.OutputStream.Write(aBody, 0, aBody.Length);
				aContext.Response.Close();
			}
		}

		/// <summary>
		/// Runs one request in the application's domain and returns the page's output.
		/// </summary>
		public string Process(string page, string query, out int status)
		{
			StringWriter aOutput = new StringWriter();
			Request aRequest = new Request(page, query, aOutput);
			HttpRuntime.ProcessRequest(aRequest);
			aRequest.Done.WaitOne();
			status = aRequest.Status;
			return aOutput.ToString();
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// A request that keeps the status the page sets and tells when it has ended.
		/// </summary>
		private class Request : SimpleWorkerRequest
		{
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			public int Status = 200;

			public Request(string page, string query, TextWriter output) : base(page, query, output)
			{
			}

			public override void SendStatus(int statusCode, string statusDescription)
			{
				Status = statusCode;
			}

			public override void EndOfRequest()
			{
				base.EndOfRequest();
				Done.Set();
			}
		}
	}
}
