/*
 * Provides an abstract panel that holds an ordered list of graphic layers, plus zoom, view and
 * graphics state for subclasses, which must supply the painting. Object lookups walk the layers
 * from index 0 upward and return the first match. An object in an earlier layer therefore hides
 * one with the same name or id in a later layer.
 */
using System;
using RaltaLia.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

namespace RaltaLia.Windows.GuiComponents
{
	public abstract class LV2DDisplayPanelBase : Panel, RaltaLia.Drawing.IDrawingEngine
	{
		/// <summary>
		/// Entries are stored untyped, and each read casts them back to LVGraphicLayer.
		/// </summary>
		protected ArrayList					mLVGraphicLayerColl = new ArrayList();

		/// <summary>
		/// Zoom starts at 1 with bounds 1 and 8; no code in this class reads or enforces these
		/// values.
		/// </summary>
		protected float						    mZoomFactor = 1.0f;
		protected float						    mZoomStepFactor = 1.0f;
		protected float						    mMaxZoomFactor = 8.0f;
		protected float						    mMinZoomFactor = 1.0f;
		protected float						    mCurrentX, mCurrentY;
		protected float						    mXModifier, mYModifier;
		protected float						    mPreviousScreenWidth, mPreviousScreenHeight;
		protected Matrix					    mWorldMatrix;
		protected Graphics					    mGraphicContext;
		protected System.Drawing.Image	mImage;
		protected ImageAttributes			mIa = new ImageAttributes();
        protected bool mAntiAlias = true;

		protected GraphicsContainer	mGraphicsContainer;

		protected System.ComponentModel.Container components = null;

		protected LV2DDisplayPanelBase()
		{
		}

        protected override abstract void OnPaint(PaintEventArgs e);

		public void AddLayer(LVGraphicLayer layer)
		{
			mLVGraphicLayerColl.Add(layer);
		}
		
		public void RemoveLayerAt(int layerIndex)
		{
			mLVGraphicLayerColl.RemoveAt(layerIndex);
		}

		public void RemoveAllLayers()
		{
			mLVGraphicLayerColl.RemoveRange(0,mLVGraphicLayerColl.Count);
		}
        
		/// <summary>
		/// Any index at or past Count gives null, which lets callers loop until null; a negative
		/// index still reaches the ArrayList indexer, which throws.
		/// </summary>
		public LVGraphicLayer GetLayer(int index)
		{
			if(index < mLVGraphicLayerColl.Count) 
                return (LVGraphicLayer)mLVGraphicLayerColl[index];
			return null;
		}

		public Graphics GetGraphics()
		{
			return (mGraphicContext);
		}

        /// <summary>   Gets or sets a value indicating whether the anti alias. </summary>
        /// <value> true if anti alias, false if not. </value>
        public bool AntiAlias
        {
            get
            {
                return mAntiAlias;
            }
            set
            {
                mAntiAlias = value;
            }
        }

        public LVVectorObject GetObject(Type aType, System.Int32 aId)
		{
            LVVectorObject result;
			for(int i = 0 ; i < mLVGraphicLayerColl.Count ; i++)
			{
				result = ((LVGraphicLayer)mLVGraphicLayerColl[i]).GetObject(aType, aId);
				if (result != null)
					return result;
			}
			return null;
		}

        public LVVectorObject GetObject(string aName)
		{
            LVVectorObject result;
			for(int i = 0 ; i < mLVGraphicLayerColl.Count ; i++)
			{
				result = ((LVGraphicLayer)mLVGraphicLayerColl[i]).GetObject(aName);
				if (result != null)
					return result;
			}
			return null;
		}

        /// <summary>
        /// The result is a position counted across layers: offsets from the earlier layers are
        /// added to the index within the matching layer, and -1 means no layer knows the name.
        /// Example: with a first layer of Count 3 and the name at index 2 of the second layer, the
        /// offset is 3 - 1 = 2 and the result is 4.
        /// </summary>
        public System.Int32 GetObjectOrder(string aName)
		{
            int totalIndex = 0;
			int result = -1;
			for(int i = 0 ; i < mLVGraphicLayerColl.Count ; i++)
			{
				result = ((LVGraphicLayer)mLVGraphicLayerColl[i]).GetObjectOrder(aName);
				if (result < 0)
				{
					totalIndex += ((LVGraphicLayer)mLVGraphicLayerColl[i]).Count - 1;
				}
				else
				{
                    return totalIndex + result;
				}
			}
			return -1;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The graphics context is disposed whether or not disposing is true, before the
			// designer components and the base panel.
			if (mGraphicContext != null)
			{
				mGraphicContext.Dispose();
			}

			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
