/*
 * Hosts an interactive display panel inside a dockable document and fills it from an XML drawing
 * description, read from an embedded resource or a file path. Once mXmlRessource or mXmlPath is
 * set, InitializeControl parents and sizes the panel, turns the XML into layers and hooks the
 * panel's events; ResetControl reloads the same source into fresh layers. The other members
 * forward view modes, fitting, object lookup and hit testing to the panel. They also print the
 * panel's bitmap scaled to the page and re-translate text objects when the language changes.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Xml;
using RaltaLia.Drawing;
using System.Runtime.InteropServices;

namespace RaltaLia.Windows.GuiComponents
{
    public class LVDrawingDocument : LVDocument
	{
		/// <summary>
		/// Created in the constructor, but only parented to this document, sized and filled by
		/// InitializeControl or ResetControl.
		/// </summary>
		protected LVInteractiveDisplayPanel	    mSchemasDisplayPanel;
		protected string						            mXmlPath = "";
		protected string					            	mXmlRessource = "";
		protected XmlDocument				            mXml;
		/// <summary>
		/// Mirrors whether the panel has previous views, through the PreviousViewsEmpty and
		/// PreviousViewsNotEmpty handlers; it stays false until InitializeControl hooks them.
		/// </summary>
		protected bool						              mbGotPreviousViews = false;
        /// <summary>
        /// Resource name handed to LVLanguage.GetText in OnTranslate; nothing in this class assigns
        /// it.
        /// </summary>
        protected string                        mRessourcesFile; 

		public LVDrawingDocument()
		{
			InitializeComponent();
			mSchemasDisplayPanel = new LVInteractiveDisplayPanel();
		}

        private object                          mTag;

        public object Tag
        {
            get { return this.mTag; }
            set { this.mTag = value; }
        }


        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);
        
		public LVInteractiveDisplayPanel PanelControl
		{
			get{return mSchemasDisplayPanel;}
		}


		public virtual void AutoFitDrawing()
		{
			mSchemasDisplayPanel.FitToWindowSaveView();
		}

		/// <summary>
		/// Null, or an object of the Debug LVInteractiveDisplayPanel type, falls back to fitting
		/// with the saved view; any other object is handed to FitToWindow.
		/// </summary>
		public virtual void AutoFitDrawing(object paramObject)
		{
			if (paramObject == null || paramObject is RaltaLia.Windows.GuiComponents.Debug.LVInteractiveDisplayPanel)
				mSchemasDisplayPanel.FitToWindowSaveView();
			else
				mSchemasDisplayPanel.FitToWindow(paramObject);
		}

		public virtual void AutoFitDrawingFirstTime()
		{
			//model is first opened.
			mSchemasDisplayPanel.FitToWindow();
		}

		public void PanMode()
		{
			mSchemasDisplayPanel.Mode = LVInteractiveDisplayPanel.MouseMode.Pan;
		}

		public void ZoomMode()
		{
			mSchemasDisplayPanel.Mode = LVInteractiveDisplayPanel.MouseMode.Zoom;
		}

		public void ZoomWindowMode()
		{
			mSchemasDisplayPanel.Mode = LVInteractiveDisplayPanel.MouseMode.ZoomWindow;
		}

		public void SelectMode()
		{
			mSchemasDisplayPanel.Mode = LVInteractiveDisplayPanel.MouseMode.Select;
		}

		public void PreviousView()
		{
			mSchemasDisplayPanel.PreviousView();
		}

		public bool GotPreviousViews
		{
			get{return mbGotPreviousViews;}
		}

		/// <summary>
		/// Finds the object by name across the panel's layers and hit-tests it with the panel's
		/// client area, zoom, pan offsets and graphics; an unknown name gives false.
		/// </summary>
		public bool IsPointInObject(string aName, int x, int y)
		{
            LVVectorObject obj = this.GetObject(aName);
			if (obj == null)
				return false;

			return obj.IsPointOver(x, y,
				mSchemasDisplayPanel.ClientRectangle,
				mSchemasDisplayPanel.ZoomFactor,
				mSchemasDisplayPanel.CurrentX,
				mSchemasDisplayPanel.CurrentY,
				mSchemasDisplayPanel.GetGraphics());
		}

        public LVVectorObject GetObject(Type aType, System.Int32 aId)
		{
			return mSchemasDisplayPanel.GetObject(aType,aId);
		}

		public LVVectorObject GetObject(string aName)
		{
			return mSchemasDisplayPanel.GetObject(aName);
		}

        /// <summary>
        /// Scales this document by screen size over parent client size, refits and prints, then
        /// scales back by the reciprocals and refits again. Example: a 1920-wide screen and a
        /// 960-wide parent give ratioX 2, undone later by a scale of 0.5. Drawing is suspended for
        /// the whole sequence and resumed with a refresh at the end.
        /// </summary>
        public void PrintDocument(System.Drawing.Printing.PrintPageEventArgs e, System.Windows.Forms.Control parentForm)
		{            
			SuspendDocumentDrawing();
            
			float ratioX = System.Windows.Forms.Screen.FromControl(this).Bounds.Width / (float)parentForm.ClientSize.Width;
			float ratioY = System.Windows.Forms.Screen.FromControl(this).Bounds.Height / (float)parentForm.ClientSize.Height;

			this.Scale(ratioX,ratioY);
			AutoFitDrawing();
			PrintDocument(e);
			this.Scale(1f/ratioX,1f/ratioY);
			AutoFitDrawing();
			ResumeDocumentDrawing();
		}

		public void PrintDocument(System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Takes the panel's rendered bitmap and fits it into the page's visible area, keeping
			// its aspect ratio and centering it along the axis with spare room.
			System.Drawing.Bitmap img = this.PanelControl.Print();
			float imgRatio = (float)img.Width / (float)img.Height;
			
			float maxX  = e.Graphics.VisibleClipBounds.Width;
			float maxY = e.Graphics.VisibleClipBounds.Height;

			float localX=0, localY=0;
			

			// Example: an 800 by 400 image (ratio 2) on a 600 by 600 area (ratio 1) takes this
			// branch. The height becomes 600 / 2 = 300 and localY = (600 - 300) / 2 = 150.
			if (imgRatio > (maxX / maxY))
			{
				//diagram too long
				localY = (maxY-maxX/imgRatio)/2;
				maxY = maxX/imgRatio;
			}else
			{
				//diagram too high or too exact
				localX = (maxX-(maxY*imgRatio))/2;
				// When the two ratios are equal, localX is 0 and the width stays the full page
				// width.
				maxX = maxY*imgRatio;
			}
            e.Graphics.DrawImage(img, localX, localY, maxX , maxY );            
            this.PanelControl.Print();
        }
        

		/// <summary>
		/// Sends message 11 with wParam false to this window. ResumeDocumentDrawing sends the same
		/// message with true and then refreshes, and PrintDocument calls the two as a pair.
		/// </summary>
		public void SuspendDocumentDrawing()
		{
			SendMessage(this.Handle,11,false,0);
		}

		public void ResumeDocumentDrawing()
		{
			SendMessage(this.Handle,11,true,0);
			this.Refresh();			
		}

		/// <summary>
		/// The direct cast throws InvalidCastException when the named object is not an LVMultiText;
		/// an unknown name is ignored.
		/// </summary>
		protected void SetDoTranslation(string aName, bool aDoTranslation)
		{
			LVMultiText pTxt = (LVMultiText)this.mSchemasDisplayPanel.GetObject(aName);
			if (pTxt != null)
				pTxt.DoTranslation = aDoTranslation;
		}

        protected void SetDoTranslation(System.Int32 aId, bool aDoTranslation)
		{
			LVMultiText pTxt = (LVMultiText)this.mSchemasDisplayPanel.GetObject(typeof(LVMultiText),aId);
			if (pTxt != null)
				pTxt.DoTranslation = aDoTranslation;
		}

		/// <summary>
		/// Loading prefers the embedded resource over the file path and throws if both are empty. A
		/// missing zoomFactor entry yields -1, which is passed to XmlExport unchanged.
		/// </summary>
		protected virtual void InitializeControl()
		{						
			ArrayList xmlLayerColl = new ArrayList();
			
			mXml = new XmlDocument();
			
			if ( mXmlRessource != "")
			{
				System.IO.Stream	xmlStream = null;

				// The resource is looked up in the assembly of the runtime type, so a subclass in
				// another assembly resolves against its own resources.
				xmlStream = this.GetType().Assembly.GetManifestResourceStream(mXmlRessource);

				mXml.Load(xmlStream);
			}
			else
				if ( mXmlPath != "")
			{
				mXml.Load(mXmlPath);
			}
			else
			{
				throw(new Exception("Xml Diagram file not found !"));
			}

			//...go search for the zoomFactor
			float	xmlZoomFactor = FindInXml(mXml,"zoomFactor");
			
			mSchemasDisplayPanel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
			mSchemasDisplayPanel.BackColor = System.Drawing.Color.White;
			
			mSchemasDisplayPanel.Parent = this;

			// The panel sits 5 pixels inside the client area on each side, hence the 10-pixel cut
			// in width and height. Example: a 640 by 480 client gives a 630 by 470 panel at (5,
			// 5).
			System.Drawing.Point localPosition  = new System.Drawing.Point(
				ClientRectangle.Location.X+5, ClientRectangle.Location.Y+5);	

			System.Drawing.Size localSize = new System.Drawing.Size(ClientSize.Width-10, ClientSize.Height-10);

			
			mSchemasDisplayPanel.Location = localPosition;
			mSchemasDisplayPanel.Size = localSize;
			
			xmlLayerColl = new ArrayList();
			// Layers are added in the order XmlExport returns them, and that order fixes the layer
			// indexes used by lookups and GetObjectOrder.
			xmlLayerColl = LVXml2LVVectorObject.XmlExport(mXml,xmlZoomFactor);
			
			for (int i=0; i< xmlLayerColl.Count; i++)
			{
				mSchemasDisplayPanel.AddLayer((LVGraphicLayer)xmlLayerColl[i]);
			}

			// ResetControl does not attach these handlers, so mbGotPreviousViews and
			// OnViewModeChanged follow the panel only after InitializeControl has run.
			mSchemasDisplayPanel.PreviousViewsEmpty += new EventHandler(this.mSchemasDisplayPanel_PreviousViewsEmpty);
			mSchemasDisplayPanel.PreviousViewsNotEmpty += new EventHandler(this.mSchemasDisplayPanel_PreviousViewsNotEmpty);
			mSchemasDisplayPanel.ViewModeChanged += new ViewModeChangedEventHandler(OnViewModeChanged);

			mSchemasDisplayPanel.Show();
		}

		/// <summary>
		/// Repeats InitializeControl's loading and layout, but replaces the panel's existing layers
		/// and leaves event subscriptions untouched.
		/// </summary>
		protected virtual void ResetControl()
		{						
			ArrayList xmlLayerColl = new ArrayList();
			
			mXml = new XmlDocument();
			
			if ( mXmlRessource != "")
			{
				System.IO.Stream	xmlStream = null;

				xmlStream = this.GetType().Assembly.GetManifestResourceStream(mXmlRessource);

				mXml.Load(xmlStream);
			}
			else
				if ( mXmlPath != "")
			{
				mXml.Load(mXmlPath);
			}
			else
			{
				throw(new Exception("Xml Diagram file not found !"));
			}

			//...go search for the zoomFactor
			float	xmlZoomFactor = FindInXml(mXml,"zoomFactor");
			
			mSchemasDisplayPanel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
			mSchemasDisplayPanel.BackColor = System.Drawing.Color.White;
			
			mSchemasDisplayPanel.Parent = this;

			System.Drawing.Point localPosition  = new System.Drawing.Point(
				ClientRectangle.Location.X+5, ClientRectangle.Location.Y+5);	

			System.Drawing.Size localSize = new System.Drawing.Size(ClientSize.Width-10, ClientSize.Height-10);

			
			mSchemasDisplayPanel.Location = localPosition;
			mSchemasDisplayPanel.Size = localSize;
			
			xmlLayerColl = new ArrayList();
			xmlLayerColl = LVXml2LVVectorObject.XmlExport(mXml,xmlZoomFactor);
			// Clearing comes after the export, so if XmlExport throws, the old layers stay in
			// place.
			mSchemasDisplayPanel.RemoveAllLayers();
			for (int i=0; i< xmlLayerColl.Count; i++)
			{
				mSchemasDisplayPanel.AddLayer((LVGraphicLayer)xmlLayerColl[i]);
			}
			mSchemasDisplayPanel.Show();
		}

		/// <param name="paramXmlDoc"></param>
		/// <param name="paramString"></param>
		protected float FindInXml(XmlDocument paramXmlDoc, string paramString)
		{
			// Parsing uses an en-US format with '.' as the decimal separator whatever the current
			// culture, so value="1.5" gives 1.5.
			System.Globalization.NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat; 
			nfi.NumberDecimalSeparator="."; 
            float result = -1;

			// Only the grandchildren of the root 'drawing' element are searched, and the 'value'
			// attribute of the first match is parsed; no match gives -1, and a missing 'drawing'
			// root throws.
			XmlNodeList xmlBrowser = paramXmlDoc["drawing"].ChildNodes;
			// The result == -1 test in both loop conditions ends the search at the first match.
			for (int i=0; i<xmlBrowser.Count && result == -1; i++)
			{
				for (int j=0; j<xmlBrowser[i].ChildNodes.Count && result==-1;j++)
				{
					if (xmlBrowser[i].ChildNodes[j].Name == paramString)
					{
						result = float.Parse(xmlBrowser[i].ChildNodes[j].Attributes["value"].Value, nfi);
					}
				}
			}
			return (result);
		}

		/// <param name="aLogoName"></param>
		/// <param name="aXDecal"></param>
		/// <param name="aYDecal"></param>
		protected void MoveText(string aLogoName, float aXDecal, float aYDecal)
		{
			// The direct cast throws for a named object that is not an LVMultiText; an unknown
			// name returns quietly.
			LVMultiText pLogo = (LVMultiText)GetObject(aLogoName);

			if (pLogo == null)
				return;

			// A rectangle-based text moves its rectangle's origin and keeps its size; otherwise
			// its point location is shifted by the same offsets.
			if (pLogo.IsRectangleF)
			{
				pLogo.RectangleF = new System.Drawing.RectangleF(new System.Drawing.PointF(pLogo.RectangleF.X + aXDecal , pLogo.RectangleF.Y + aYDecal),  new System.Drawing.SizeF(pLogo.RectangleF.Width,pLogo.RectangleF.Height));
			}
			else
			{
				pLogo.Location = new System.Drawing.PointF(pLogo.PointF.X + aXDecal , pLogo.PointF.Y + aYDecal);
			}
		}

		/// <summary>
		/// Empty hook invoked when the panel's mouse mode changes; override it to react.
		/// </summary>
		protected virtual void OnViewModeChanged(object sender, LVInteractiveDisplayPanel.MouseMode mM) {}
        
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.DockPadding.All = 2;
			this.Name = "LVDrawingDocument";
			this.Text = "Drawing Document";
		}

		private void mSchemasDisplayPanel_PreviousViewsEmpty(object sender, 
			EventArgs e)
		{
			mbGotPreviousViews = false;
		}

		private void mSchemasDisplayPanel_PreviousViewsNotEmpty(object sender, 
			EventArgs e)
		{
			mbGotPreviousViews = true;
		}

		public override void OnTranslate(object sender, EventArgs e)
		{
			IEnumerator	schEnum;

			// The loop stops at the first index where GetLayer returns null, which is the first
			// index at or past the layer count.
			for (int i=0; this.mSchemasDisplayPanel.GetLayer(i) != null; i++)
			{
				schEnum = this.mSchemasDisplayPanel.GetLayer(i).GetEnumerator();
				schEnum.Reset();
		
				while(schEnum.MoveNext())
				{
					// The type test compares the exact runtime type name, so subclasses of
					// LVMultiText are skipped. Only objects flagged with DoTranslation get new
					// text, with literal \P sequences turned into newlines.
					if ( ((LVVectorObject)schEnum.Current).GetType().ToString() == "RaltaLia.Drawing.LVMultiText" &&
						((LVMultiText)schEnum.Current).DoTranslation )
					{
                        ((LVMultiText)schEnum.Current).Text = Localization.LVLanguage.GetText(
							((LVMultiText)schEnum.Current).TranslationId,
							this.GetType().Assembly,mRessourcesFile).Replace(@"\P","\n");
					}
				}
			}

			// The refresh redraws with the new text before the base handler runs.
			this.Refresh();
			base.OnTranslate(sender, e);
		}
	}
}
