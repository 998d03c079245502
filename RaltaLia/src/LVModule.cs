using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.AcqInterfaces;

namespace RaltaLia
{
	/// <summary>
	/// Part of a program that holds its forms (the first one is the module's form), its settings,
	/// its acquisition factory and the instruments it started.
	/// </summary>
	public abstract class LVModule : IDisposable
	{
		#region ModuleInfo
		/// <summary>
		/// What a program registers of a module before it creates it.
		/// </summary>
		public class ModuleInfo
		{
			private Type mModuleType;
			private string mName;
			private Image mIcon;
			private ModuleConnectionMode mConnectionMode = ModuleConnectionMode.Connect;

			public ModuleInfo(Type paramModuleType)
			{
				mModuleType = paramModuleType;
				mName = paramModuleType.Name;
				// The module's assembly may hold its name (Strings key: the class's full name) and
				// its icon (Properties.Resources entry: the class's name).
				System.Reflection.Assembly aAssembly = paramModuleType.Assembly;
				string aName = RaltaLia.Localization.LVLanguage.GetText(paramModuleType.FullName, aAssembly);
				if (aName != null && aName != paramModuleType.FullName)
					mName = aName;
				foreach (string aResources in aAssembly.GetManifestResourceNames())
					if (aResources.EndsWith(".Properties.Resources.resources"))
					{
						object aIcon = new System.Resources.ResourceManager(aResources.Substring(0, aResources.Length - ".resources".Length), aAssembly).GetObject(paramModuleType.Name);
						mIcon = aIcon is Icon ? ((Icon)aIcon).ToBitmap() : aIcon as Image;
					}
			}

			/// <summary>
			/// Class of the module, created by LVModularApp.StartApp.
			/// </summary>
			public Type ModuleType { get { return mModuleType; } }

			public string Name { get { return mName; } }

			/// <summary>
			/// Picture of the module in the module selector; none by default.
			/// </summary>
			public Image Icon { get { return mIcon; } }

			/// <summary>
			/// Whether the module is to run with the acquisition box or stand-alone.
			/// </summary>
			public ModuleConnectionMode ConnectionMode
			{
				get { return mConnectionMode; }
				set { mConnectionMode = value; }
			}
		}
		#endregion

		#region Instrument event sink
		/// <summary>
		/// Receives, from the instrument programs (by .NET Remoting), the events of the
		/// instruments the module started and hands them to the module.
		/// </summary>
		public class InstrumentEventSink : MarshalByRefObject
		{
			private LVModule mModule;

			public InstrumentEventSink(LVModule paramModule)
			{
				mModule = paramModule;
			}

			public override object InitializeLifetimeService()
			{
				return null;
			}

			public void OnInstrumentClosing(LVInstrumentEventArgs e)
			{
				mModule.OnInstrumentClosing(e);
			}

			public void OnInstrumentLoaded(LVInstrumentEventArgs e)
			{
				mModule.OnInstrumentLoaded(e);
			}

			public void OnInstrumentSettingRFPower(LVInstrumentEventArgs e, bool rfPower)
			{
				mModule.OnInstrumentSettingRFPower(e, rfPower);
			}

			public void OnInstrumentChangeUnits(LVInstrumentEventArgs e)
			{
				mModule.OnInstrumentChangeUnits(e);
			}

			public void OnDataTableModifyingSettings(LVInstrumentEventArgs e)
			{
				mModule.OnDataTableModifyingSettings(e);
			}

			public void OnDataTableModifyingData(LVInstrumentEventArgs e)
			{
				mModule.OnDataTableModifyingData(e);
			}

			public void OnDataTableAskingData(LVInstrumentEventArgs e)
			{
				mModule.OnDataTableAskingData(e);
			}
		}
		#endregion

		#region Fields
		/// <summary>
		/// Forms of the module; the first is the module's form.
		/// </summary>
		protected ArrayList mControls = new ArrayList();
		protected LVCommonSettings mSettings;
		protected IFactory mAcqFactory;
		/// <summary>
		/// Instrument types the module knows, each with the remote objects of its running
		/// instrument.
		/// </summary>
		protected KnownInstrumentTypeCollection mKnownInstruments = new KnownInstrumentTypeCollection();
		protected InstrumentEventSink mInstrumentEventSink;
		/// <summary>
		/// True while the module links itself to an instrument it started.
		/// </summary>
		protected bool mRemotingInitializationInProgress;
		#endregion

		protected LVModule()
		{
			mInstrumentEventSink = new InstrumentEventSink(this);
		}

		/// <summary>
		/// Info the program registers for a module class.
		/// </summary>
		public static ModuleInfo GetModuleInfo(Type paramModuleType)
		{
			return new ModuleInfo(paramModuleType);
		}

		#region Properties
		public ArrayList Controls
		{
			get { return mControls; }
		}

		/// <summary>
		/// The first form of Controls; null before the module added one.
		/// </summary>
		public Form ModuleForm
		{
			get
			{
				foreach (object aControl in mControls)
					if (aControl is Form)
						return (Form)aControl;
				return null;
			}
		}

		public LVCommonSettings Settings
		{
			get { return mSettings; }
		}

		public IFactory AcqFactory
		{
			get { return mAcqFactory; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Disposes the module's forms.
		/// </summary>
		public virtual void Dispose()
		{
			foreach (object aControl in mControls)
				if (aControl is Control && !((Control)aControl).IsDisposed)
					((Control)aControl).Dispose();
		}

		/// <summary>
		/// Brings every running instrument the module knows back to its default settings.
		/// </summary>
		public void ResetInstrumentsSettings()
		{
			lock (mKnownInstruments)
			{
				foreach (KnownInstrumentType aType in mKnownInstruments)
					foreach (object aObject in aType.RemoteObjects)
						if (aObject is IWindowsFormProxy)
							((IWindowsFormProxy)aObject).ResetSettings();
			}
		}

		/// <summary>
		/// Starts the instrument of class paramInstrument (null: its assembly is absent).
		/// </summary>
		public abstract void StartInstrument(Type paramInstrument);

		/// <summary>
		/// Opens the module's acquisition.
		/// </summary>
		protected abstract void InitializeAcq();

		/// <summary>
		/// Links the module to the instrument served at paramChannelUri: creates there an object
		/// of each of paramTypes and keeps them under paramKnownInstrumentName.
		/// </summary>
		protected virtual void InitRemotingRelationship(Type[] paramTypes, string paramKnownInstrumentName, string paramChannelUri)
		{
		}

		protected virtual void OnInstrumentClosing(LVInstrumentEventArgs e)
		{
		}

		protected virtual void OnInstrumentLoaded(LVInstrumentEventArgs e)
		{
		}

		/// <summary>
		/// An instrument (IRFPower) switched the RF power of the box.
		/// </summary>
		protected virtual void OnInstrumentSettingRFPower(LVInstrumentEventArgs e, bool rfPower)
		{
		}

		/// <summary>
		/// The units of an instrument (IChangeUnits) changed.
		/// </summary>
		protected virtual void OnInstrumentChangeUnits(LVInstrumentEventArgs e)
		{
		}

		protected virtual void OnDataTableModifyingSettings(LVInstrumentEventArgs e)
		{
		}

		protected virtual void OnDataTableModifyingData(LVInstrumentEventArgs e)
		{
		}

		/// <summary>
		/// A data table (IDataTable) asks for the readings of the instruments.
		/// </summary>
		protected virtual void OnDataTableAskingData(LVInstrumentEventArgs e)
		{
		}
		#endregion
	}
}
