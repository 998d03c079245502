/*
 * Runs the data-table module and manages the remote instruments it drives, chiefly the LVGraph
 * window, through .NET Remoting. The constructor registers LVGraph as a known instrument type,
 * loads XML settings and subscribes to language changes. InitRemotingRelationship creates the
 * remote objects through a factory and hooks their Loaded and Closing events and the application's
 * data and settings change events. Those handlers copy graph labels, units and data from the
 * module form to any IGraphProxy. Three ManualResetEvents, all initially signaled, coordinate
 * Dispose's closing of the instrument with the closing and loading callbacks.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.Remoting;

using RaltaLia;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.AcqInterfaces;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVDataTable
{
    public abstract class LVDataTableModule : LVFileModule, IInitializable
    {
        protected LVDataTableModuleForm moduleForm;
        protected IntPtr mParentWindow;

        /// <summary>
        /// All three events start signaled, so waits on them pass straight through until Dispose or
        /// a callback resets them.
        /// </summary>
        public System.Threading.ManualResetEvent waitForLoadedEvent = new System.Threading.ManualResetEvent(true);
        public System.Threading.ManualResetEvent waitForClosingEvent = new System.Threading.ManualResetEvent(true);
        /// <summary>
        /// Reset while Dispose calls Close on a remote form and set again afterwards;
        /// OnInstrumentClosing waits on it, so it does not clear the remote-object list until that
        /// Close call has returned or thrown.
        /// </summary>
        public System.Threading.ManualResetEvent waitForClose = new System.Threading.ManualResetEvent(true);
        public LVDataTableModule(IntPtr hParent, LVDataTableModuleSettings settings)
        {
            // mKnownInstruments is locked on every access here because remoting callbacks read and
            // change it from other threads.
            lock (mKnownInstruments)
                mKnownInstruments.Add(new KnownInstrumentType(System.Type.GetType("RaltaLia.Instruments.LVGraph.LVGraph, LVGraph")));
            mParentWindow = hParent;

            mSettings = settings;
            // Settings are loaded from the "LVDataTable" XML store here and saved back to the same
            // store in Dispose.
            mSettings.Load(new LVXmlSettingsPersistor("LVDataTable"));

            // Removed again in Dispose; a new delegate for the same instance method compares
            // equal, so the removal works.
            LVLanguage.Translate+=new EventHandler(OnTranslate);
        }

        public override void Dispose()
        {
            mSettings.Save(new LVXmlSettingsPersistor("LVDataTable"));

            LVLanguage.Translate-=new EventHandler(OnTranslate);

            lock (mKnownInstruments)
            {
                // For each known type, only the first IWindowsFormProxy among its remote objects
                // is closed: both break statements leave the inner loop whether Close succeeded or
                // threw.
                foreach (KnownInstrumentType instrumentType in mKnownInstruments)
                    foreach (object objRef in instrumentType.RemoteObjects)
                        if (objRef is IWindowsFormProxy)
                        {
                            try
                            {
                                //Close the Instrument 
                                waitForClosingEvent.Reset();
                                // waitForClosingEvent stays reset until OnInstrumentClosing sets
                                // it; waitForClose is set again on both the success and failure
                                // paths so that OnInstrumentClosing's WaitOne cannot block
                                // forever.
                                waitForClose.Reset();
                                ((IWindowsFormProxy)objRef).Close();
                                waitForClose.Set();
                                break;
                            }
                            catch (Exception e)
                            {
                                waitForClose.Set();
                                Trace.WriteLine("LVDataTableModule : " + e.Message);
                            }
                            break;
                        }
            }

            base.Dispose();
        }

        public virtual void OnSettingsChanged(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Save all table settings into a serialized object
        /// </summary>
        /// <param name="serializedInstrument">An emsInstruments object</param>
        public void GetSettings(ref LVDataTableSerializable serializedInstrument)
        {
            // Whatever object the caller passed in is discarded and replaced by the helper's
            // freshly serialized one.
            LVDataTableHelper dataTableHelper = new LVDataTableHelper();
            serializedInstrument = (LVDataTableSerializable)dataTableHelper.Serialize();
        }

        /// <summary>
        /// Load all table settings from a serialized object
        /// </summary>
        public void SetSettings( LVDataTableSerializable serializedInstrument )
        {
            LVDataTableHelper dataTableHelper = new LVDataTableHelper();
            dataTableHelper.Deserialize( serializedInstrument );
        }

        public LVDataTableSettingsPanel SettingsPanel
        {
            get
            {
                return moduleForm.DataTableSettingsPanel;
            }
        }

        public void AddRecordSettingsToGraph()
        {
            ArrayList labels = new ArrayList();
            ArrayList units = new ArrayList();
            ArrayList graphData = new ArrayList();

            lock (mKnownInstruments)
            {
                // The "LVGraph" entry is assumed to exist, as the constructor registers it. Labels
                // and units are pushed before the data for each graph proxy.
                foreach (object objRef in mKnownInstruments["LVGraph"].RemoteObjects)
                    if (objRef is IGraphProxy)
                    {
                        ((LVDataTableModuleForm)base.ModuleForm).GetGraphSetting(ref labels, ref units);
                        ((IGraphProxy)objRef).AddGraphSetting(labels, units);

                        ((LVDataTableModuleForm)base.ModuleForm).GetGraphData(ref graphData);
                        ((IGraphProxy)objRef).AddGraphData(graphData);
                    }
            }
        }

        protected override void InitializeAcq()
        {
            //Do nothing
        }

        /// <summary>
        /// Runs when a remote instrument reports it is closing. It first blocks until any Close
        /// started by Dispose has finished. Then it forgets every remote object of that type and
        /// unhooks the Closing handler before releasing both wait events.
        /// </summary>
        protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
        {
            String instrumentName = e.InstrumentType.Name;
            waitForClose.WaitOne();
            lock (mKnownInstruments)
            {
                foreach (object objRef in mKnownInstruments[instrumentName].RemoteObjects)
                    if (objRef is IInstrument)
                    {
                        try
                        {
                            IInstrument instrument = (IInstrument)objRef;
                            // The list is cleared while it is being enumerated; the break below
                            // stops the loop before the enumerator would throw
                            // InvalidOperationException on the changed ArrayList. The local
                            // reference still allows the handler to be removed.
                            mKnownInstruments[instrumentName].RemoteObjects.Clear();
                            instrument.Closing -= new InstrumentClosingHandler(mInstrumentEventSink.OnInstrumentClosing);
                            break;
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("LVDataTableModule : " + ex.Message);
                        }
                    }
            }
            waitForLoadedEvent.Set();
            waitForClosingEvent.Set();
        }

        /// <summary>
        /// Runs when a remote instrument finishes loading. The Loaded handler is removed so this
        /// happens once per object. Form proxies receive the current language, and graph proxies
        /// receive the current labels, units and data. waitForLoadedEvent is then signaled.
        /// </summary>
        protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
        {
            String instrumentName = e.InstrumentType.Name;
            ArrayList labels = new ArrayList();
            ArrayList units = new ArrayList();
            ArrayList graphData = new ArrayList();

            lock (mKnownInstruments)
            {
                foreach (object objRef in mKnownInstruments[instrumentName].RemoteObjects)
                {
                    if (objRef is IInstrument)
                    {
                        ((IInstrument)objRef).Loaded -= new InstrumentLoadedHandler(mInstrumentEventSink.OnInstrumentLoaded);
                    }
                    if (objRef is IWindowsFormProxy)
                    {
                        String language = LVLanguage.GetLanguage();
                        ((IWindowsFormProxy)objRef).SetLanguage(language);
                    }
                    if (objRef is IGraphProxy)
                    {
                        ((LVDataTableModuleForm)base.ModuleForm).GetGraphSetting(ref labels, ref units);
                        ((IGraphProxy)objRef).AddGraphSetting(labels, units);

                        ((LVDataTableModuleForm)base.ModuleForm).GetGraphData(ref graphData);
                        ((IGraphProxy)objRef).AddGraphData(graphData);
                    }
                }
            }
            waitForLoadedEvent.Set();
        }

        /// <summary>
        /// Finds the first IGraphProxy registered under "LVGraph" while holding the lock, then
        /// makes the remote call after releasing it, so the lock is not held during a cross-process
        /// call. Only labels and units are sent; nothing happens if no graph is connected.
        /// </summary>
        protected override void OnDataTableModifyingSettings( LVInstrumentEventArgs e)
        {
            ArrayList labels = new ArrayList();
            ArrayList units = new ArrayList();
            Object graphObj = null;
            lock (mKnownInstruments)
            {
                foreach (KnownInstrumentType instrumentType in mKnownInstruments)
                {
                    if (instrumentType.Name == "LVGraph")
                    {
                        foreach (object objRef in instrumentType.RemoteObjects)
                        {
                            if (objRef is IGraphProxy)
                            {
                                graphObj = objRef;
                                break;
                            }
                        }
                    }
                }
            }
            if (graphObj != null)
            {
                ((LVDataTableModuleForm)base.ModuleForm).GetGraphSetting(ref labels, ref units);
                ((IGraphProxy)graphObj).AddGraphSetting(labels, units);
            }
        }

        /// <summary>
        /// Same lookup as OnDataTableModifyingSettings, but sends only the table data to the graph.
        /// </summary>
        protected override void OnDataTableModifyingData( LVInstrumentEventArgs e)
        {
            ArrayList graphData = new ArrayList();
            Object graphObj = null;
            lock (mKnownInstruments)
            {
                foreach (KnownInstrumentType instrumentType in mKnownInstruments)
                {
                    if (instrumentType.Name == "LVGraph")
                    {
                        foreach (object objRef in instrumentType.RemoteObjects)
                        {
                            if (objRef is IGraphProxy)
                            {
                                graphObj = objRef;
                                break;
                            }
                        }
                    }
                }
            }
            if ( graphObj != null )
            {
                ((LVDataTableModuleForm)base.ModuleForm).GetGraphData(ref graphData);
                ((IGraphProxy)graphObj).AddGraphData(graphData);
            }
        }

        /// <summary>
        /// Creates one remote object per entry in types, in order, retrying each until the factory
        /// returns non-null. cnt counts attempts for the current type and resets after a success.
        /// After a null result, attempts 1 to 17 wait 20 ms and attempts 18 to 29 wait 2 s. Attempt
        /// 30 gives up on this and all later types: at most 29 factory calls, about 0.34 s plus 24
        /// s of sleeping. Exceptions retry immediately but still count toward the limit.
        /// </summary>
        protected override void InitRemotingRelationship(System.Type[] types, string knownInstrumentName, string channelUri)
        {
            IFactory instrumentFactory = (IFactory)RemotingServices.Connect(typeof(IFactory), channelUri);

            int cnt = 0;
            int i = 0;
            while (i < types.Length)
            {
                try
                {
                    cnt++; // si 30 on arrete et on quitte
                    if (cnt == 30)
                    {
                        Trace.WriteLine("Impossible d'obtenir une instance du type remote " + types[i].FullName);
                        break;
                    }
                    object objRef = instrumentFactory.CreateInstance(types[i], null);
                    if (objRef != null)
                    {
                        if (objRef is IInstrument)
                        {
                            ((IInstrument)objRef).Closing += new InstrumentClosingHandler(mInstrumentEventSink.OnInstrumentClosing);
                            ((IInstrument)objRef).Loaded += new InstrumentLoadedHandler(mInstrumentEventSink.OnInstrumentLoaded);

                            // Each IInstrument created also subscribes the sink to the
                            // application's ModifyingSettings and ModifyingData events.
                            LVDataTable.GetApp().ModifyingSettings += new InstrumentModifyingSettingsHandler(mInstrumentEventSink.OnDataTableModifyingSettings);
                            LVDataTable.GetApp().ModifyingData += new InstrumentModifyingHandler(mInstrumentEventSink.OnDataTableModifyingData);
                        }

                        lock (mKnownInstruments)
                            mKnownInstruments[knownInstrumentName].RemoteObjects.Add(objRef);
                        i++;
                        cnt = 0;
                    }
                    else
                    {
                        if (cnt < 18)
                        {
                            System.Threading.Thread.Sleep(20);
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(2000);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Each failed attempt signals waitForLoadedEvent, so a thread waiting for the
                    // instrument to load is released even though no object was created.
                    waitForLoadedEvent.Set();
                    Trace.WriteLine(knownInstrumentName + " : " + "échec de la tentative " + cnt + " pour la création du type " + types[i].FullName + " : " + exc.Message);
                }
            }

            // Cleared whether every type was created or the loop gave up.
            mRemotingInitializationInProgress = false;
        }

        // Evenement lorsque la langue est changée
        // Pour chaque instruments connus
        //    ITranslatable > OnTranslate(string languageTranslated)
        private void OnTranslate(object sender, EventArgs e )
        {
            String language = LVLanguage.GetLanguage();
            
            // Each known type's first IWindowsFormProxy receives the new language; the break
            // leaves only the inner loop.
            foreach (KnownInstrumentType instrumentType in mKnownInstruments)
                foreach (object objRef in instrumentType.RemoteObjects)
                    if (objRef is IWindowsFormProxy)
                    {
                        ((IWindowsFormProxy)objRef).SetLanguage(language);
                        break;
                    }
            
        }
    }
}
