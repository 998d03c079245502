using System;
using System.Drawing;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;

using RaltaLia.App;

namespace RaltaLia.Examples
{
	/// <summary>
	/// A host program of RaltaLia.App: splash, then an AppForm with the file, drawing and function
	/// generator menus, run with App and its InstrumentMngr. Instruments >
	/// Function generator starts this same program as the instrument (it is given the manager's
	/// addresses, language, window handle and stand-alone flag); File > New sends it a command.
	/// </summary>
	public class ShellForm : AppForm
	{
		public const int FUNCTION_GENERATOR = 1;

		[STAThread]
		public static void Main(string[] args)
		{
			if (args.Length == 5)
			{
				Application.Run(new InstrumentForm(args));
				return;
			}
			Bitmap aSplash = new Bitmap(640, 480);
			using (Graphics g = Graphics.FromImage(aSplash))
				g.Clear(Color.White);
			SplashScreenForm aSplashForm = new SplashScreenForm(aSplash, "App shell example", "RaltaLia.App with its instrument manager");
			aSplashForm.SetMinimumTime(2000);
			aSplashForm.Show();
			Application.DoEvents();

			InstrumentMngr aMngr = new InstrumentMngr(true);
			aMngr.AddInstrument(FUNCTION_GENERATOR, Assembly.GetEntryAssembly().Location);
			new RaltaLia.App.App(aMngr);
			ShellForm aForm = new ShellForm();
			aMngr.MainWinHandle = (int)aForm.Handle;
			aSplashForm.Close();
			Application.Run(aForm);
		}

		public ShellForm()
		{
			MenuFile = true;
			MenuDrawing = true;
			MenuFunctGen = true;
			// With no ResourceObject the About item keeps its own text; its key only shows it.
			ResKeyAbout = "About";
		}

		protected override void OnItemClick(object sender, ToolStripItemClickedEventArgs e)
		{
			base.OnItemClick(sender, e);
			if ("Instruments.FunctionGenerator".Equals(e.ClickedItem.Tag))
				RaltaLia.App.App.Current.InstrumentMngr.StartInstrument(FUNCTION_GENERATOR);
			else if ("File.New".Equals(e.ClickedItem.Tag))
				RaltaLia.App.App.Current.InstrumentMngr.SendCommandToInstruments("File.New");
		}
	}

	/// <summary>
	/// The instrument side: registers with the manager through ICommContract, reports itself
	/// loaded, shows what the manager sends and closes when asked.
	/// </summary>
	[CallbackBehavior(UseSynchronizationContext = false)]
	public class InstrumentForm : Form, ICommCallbackContract
	{
		private ICommContract mComm;
		private int mId;
		private Label mLabel = new Label();

		public InstrumentForm(string[] args)
		{
			Text = "Function generator";
			ClientSize = new Size(320, 80);
			mLabel.Dock = DockStyle.Fill;
			mLabel.Text = "Language: " + args[2] + ", stand-alone: " + args[4];
			Controls.Add(mLabel);
			DuplexChannelFactory<ICommContract> aFactory = new DuplexChannelFactory<ICommContract>(
				new InstanceContext(this), new NetTcpBinding(), new EndpointAddress(args[0]));
			mComm = aFactory.CreateChannel();
			mId = mComm.RegisterInstrument(Assembly.GetEntryAssembly().Location);
			mComm.InstrumentLoaded(mId);
		}

		private void AppendLine(string paramText)
		{
			BeginInvoke((MethodInvoker)delegate { mLabel.Text += "\n" + paramText; });
		}

		public void CloseInstrument()
		{
			BeginInvoke((MethodInvoker)delegate
			{
				mComm.InstrumentClosed(mId);
				((ICommunicationObject)mComm).Abort();
				Close();
			});
		}

		public void TranslateInstrument(string language)
		{
			AppendLine("Language: " + language);
		}

		public void RestoreInstrumentSettings()
		{
			AppendLine("Settings restored");
		}

		public void ReceiveCommand(string commandID)
		{
			AppendLine("Command: " + commandID);
		}

		public void ReceiveCommandWithParams(string commandID, object[] parameters)
		{
			AppendLine("Command: " + commandID + " (" + parameters.Length + " parameters)");
		}
	}
}
