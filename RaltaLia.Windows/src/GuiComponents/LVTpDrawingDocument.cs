/*
 * Turns a drawing document into one that reports probe docking to acquisition. When the schema
 * display panel docks or undocks a probe, the event's ID, instrument and TP are passed to an
 * IProbeController obtained from the factory. With the parameterless constructor the controller
 * stays null, and both events are ignored. PrepareTps is an empty hook that runs before the event
 * subscriptions.
 */
using System;

using RaltaLia.AcqInterfaces;
using RaltaLia.Util;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Windows.GuiComponents{
    /// <summary>
    /// Summary description for LVTpDrawingDocument.
    /// </summary>
    public class LVTpDrawingDocument : LVDrawingDocument{
        protected Acq.IProbeController probeController;

        public LVTpDrawingDocument() : base(){
        }

        public LVTpDrawingDocument(RaltaLia.AcqInterfaces.IFactory factory)
            : base(){
            // Null here is not rejected; the handlers then skip the controller.
            probeController = (Acq.IProbeController)factory.GetInstanceOf(typeof(Acq.IProbeController));
        }

        protected override void InitializeControl(){
            base.InitializeControl();

            this.PrepareTps();

            mSchemasDisplayPanel.DockedProbe += new EventHandler(this.OnDockedProbe);
            mSchemasDisplayPanel.UnDockedProbe += new EventHandler(this.OnUnDockedProbe);
        }

        public void DragProbe(int anIndice){
            mSchemasDisplayPanel.DragProbe(anIndice);
        }

        public void LoadProbes(LVInteractiveDisplayPanel.LVProbeImage[] probes){
            mSchemasDisplayPanel.SetProbeImages(probes);
        }

        protected virtual void PrepareTps(){
        }

        protected virtual void OnDockedProbe(object sender, EventArgs e){
            // The event args must be LVProbeEventArgs or the cast throws; 0 is passed for the
            // third controller argument.
            int id = ((LVProbeEventArgs)e).ID;
            int tp = ((LVProbeEventArgs)e).TP;
            LVInstruments inst = ((LVProbeEventArgs)e).Instrument;
            if (probeController != null){
                probeController.SetProbe(id, (int)inst, 0, tp);
            }
        }

        protected virtual void OnUnDockedProbe(object sender, EventArgs e){
            int id = ((LVProbeEventArgs)e).ID;

            int tp = ((LVProbeEventArgs)e).TP;
            LVInstruments inst = ((LVProbeEventArgs)e).Instrument;
            if (probeController != null){
                probeController.RemoveProbe(id, (int)inst, 0, tp);
            }
        }
    }
}
