/*
 * A tool window holding instrument probe icons grouped by category, each category in its own group
 * box. AddProbe wraps an image in a Probe, makes a grayscale copy for the docked state, numbers
 * the probe from a running counter, and files it under a matching or new category before relaying
 * out the rows. Clicking an undocked probe docks it, and the toolbar then raises
 * ReleaseCurrentProbe followed by ProbeClicked with the probe's ID. Double-clicking a docked probe
 * undocks it and raises ProbeDoubleClicked. UnDockProbe lets the host restore a probe by ID, and
 * user closes only hide the window.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Threading;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// The toolbar fills only ID and passes 0 for TP and Instrument.
	/// </summary>
	public class LVProbeEventArgs : EventArgs
	{
		protected int					mId;
		protected int					mTp;
		protected LVInstruments mInstrument;

		public LVProbeEventArgs(int id,int tp, LVInstruments instrument)
		{
			mId = id;
			mTp = tp;
			mInstrument = instrument;
		}

		public int ID
		{
			get{return mId;}
			set{mId = value;}
		}

		public int TP
		{
			get{return mTp;}
			set{mTp = value;}
		}

		public LVInstruments Instrument
		{
			get{return mInstrument;}
			set{mInstrument = value;}
		}
	}

	public class LVProbeToolBar : LVForm,ITranslatableContainer
	{
		protected ArrayList mCategory;

		/// <summary>
		/// One group box per instrument category. It lays its probes out left to right in 40 px
		/// steps and grows wide enough for both its icons and its caption.
		/// </summary>
		protected class ProbeCategory
		{
			protected ArrayList			mProbes;
			protected LVInstruments mCategoryName;
			protected GroupBox			mGroupBox;

			public ProbeCategory()
			{
				mProbes = new ArrayList();
				mCategoryName = (LVInstruments)0;
				mGroupBox = new GroupBox();
				mGroupBox.Size = new System.Drawing.Size(8,56);
				// The caption comes from the translated description of the category, so it is
				// refreshed whenever CategoryName is set.
				mGroupBox.Text = LVDescGetter.GetTranslateDesc(mCategoryName);
			}

			public LVInstruments CategoryName
			{
				get{return mCategoryName;}
				set
				{
					mCategoryName = value;
					mGroupBox.Text = LVDescGetter.GetTranslateDesc(value);
				}
			}
			
			public void AddProbe(Probe probe)
			{
				// Each new icon goes 40 px to the right of the previous one, starting at x = 8.
				// With 3 probes the icons need 8 + 3*40 = 128 px, and the box takes that width or
				// the caption width, whichever is larger.
				probe.PictureBox.Location = new System.Drawing.Point(8 + mProbes.Count*40,16);
				mProbes.Add(probe);
				mGroupBox.Controls.Add(probe.PictureBox);
				int currentWidth = 8 + mProbes.Count*40;
				int newWidth = GetGroupBoxMinWidth();
				
				if(newWidth > currentWidth)
					mGroupBox.Size = new System.Drawing.Size(newWidth,mGroupBox.Size.Height);
				else
					mGroupBox.Size = new System.Drawing.Size(currentWidth,mGroupBox.Size.Height);
			}

			public Probe GetProbe(int ID)
			{
				for(int i = 0;i < mProbes.Count;i++)
				{
					if(((Probe)mProbes[i]).ID == ID)
					{
						return (Probe)mProbes[i];
					}
				}
				return null;
			}
			public GroupBox GroupBox
			{
				get{return mGroupBox;}
				set{mGroupBox = value;}
			}

			/// <summary>
			/// Measures the caption in the box's font and adds 16 px so the text is not cut off.
			/// </summary>
			protected int	GetGroupBoxMinWidth()
			{
				Graphics g = mGroupBox.CreateGraphics();
				SizeF size = g.MeasureString(mGroupBox.Text,mGroupBox.Font);
				g.Dispose();
				return (int)Math.Ceiling(size.Width) + 16; // some padding.
			}
		}

		/// <summary>
		/// One icon with two images: Image when free and DockedImage when docked. The Docked setter
		/// switches which image is shown.
		/// </summary>
		protected class Probe
		{
			protected bool				mDocked;
			protected Bitmap			mImage;
			protected Bitmap			mDockedImage;
			protected PictureBox	mPictureBox;
			protected int					mID;

			public Probe()
			{
				mPictureBox = new PictureBox();
				mPictureBox.Size = new System.Drawing.Size(32,32);
				mPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
				mPictureBox.Click+=new EventHandler(this.mPictureBox_Click);
				mPictureBox.DoubleClick+=new EventHandler(this.mPictureBox_DoubleClick);
			}

			public bool Docked
			{
				get{return mDocked;}
				set
				{
					if(value)
					{
						mDocked = true;
						mPictureBox.Image = (Image)DockedImage;
					}
					else
					{
						mDocked = false;
						mPictureBox.Image = (Image)Image;
					}
				}
			}

			public Bitmap Image
			{
				get{return mImage;}
				set
				{
					mImage = value;
					mPictureBox.Image = (Image)mImage;
				}
			}

			public Bitmap DockedImage
			{
				get{return mDockedImage;}
				set
				{
					mDockedImage = value;
				}
			}

			public PictureBox PictureBox
			{
				get{return mPictureBox;}
				set{mPictureBox = value;}
			}

			public int ID
			{
				get{return mID;}
				set{mID = value;}
			}

			public event EventHandler ProbeClicked;

			public event EventHandler ProbeDoubleClicked;

			/// <summary>
			/// A click only acts on an undocked probe. It docks the probe before telling listeners,
			/// so repeated clicks do nothing until the probe is undocked again.
			/// </summary>
			protected void mPictureBox_Click(object sender,EventArgs e)
			{
				if(ProbeClicked != null && !Docked)
				{
					Docked = true;
					ProbeClicked(this,e);
				}
			}

			protected void mPictureBox_DoubleClick(object sender,EventArgs e)
			{
				if(ProbeDoubleClicked != null && Docked)
				{
					Docked = false;
					ProbeDoubleClicked(this,e);
				}
			}
		}


		private System.ComponentModel.IContainer components;
		private LVLanguagePropertyProvider mLanguageProvider;
		/// <summary>
		/// The next probe ID. IDs start at 0, increase by one per AddProbe, and are never reused.
		/// </summary>
		protected int mIndice;

		public LVProbeToolBar()
		{
			InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
			mCategory = new ArrayList();
			LVLanguage.Translate += new EventHandler(OnTranslate);
			SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		public event EventHandler ProbeClicked;

		public event EventHandler ReleaseCurrentProbe;

		public event EventHandler ProbeDoubleClicked;

		/// <summary>
		/// Listeners are first asked to release the probe currently in use, then told which probe
		/// was picked.
		/// </summary>
		protected void probe_ProbeClicked(object sender,EventArgs e)
		{
			if(ReleaseCurrentProbe != null)
				ReleaseCurrentProbe(this,new EventArgs());

			if(ProbeClicked != null)
				ProbeClicked(this,new LVProbeEventArgs(((Probe)sender).ID,0,0));
		}

		protected void probe_ProbeDoubleClicked(object sender,EventArgs e)
		{
			if(ProbeDoubleClicked != null)
				ProbeDoubleClicked(this,new LVProbeEventArgs(((Probe)sender).ID,0,0));
		}

		public void AddProbe(Bitmap image,LVInstruments catergory)
		{
			Probe probe = new Probe();
			probe.ProbeClicked += new EventHandler(this.probe_ProbeClicked);
			probe.ProbeDoubleClicked += new EventHandler(this.probe_ProbeDoubleClicked);
			probe.Docked = false;
			probe.Image = image;
			probe.ID = mIndice;
			mIndice++;
			// The docked image is a grayscale copy that keeps alpha. For example, a pixel (A 255,
			// R 200, G 100, B 30) becomes gray (200 + 100 + 30) / 3 = 110, using integer division.
			Bitmap docked = new Bitmap(image.Width,image.Height);
			for(int i = 0;i < docked.Width;i++)
			{
				for(int j = 0;j < docked.Height;j++)
				{
					Color pixel = image.GetPixel(i,j);
					int gray = (pixel.R + pixel.G + pixel.B) / 3;
					docked.SetPixel(i,j,Color.FromArgb(pixel.A,gray,gray,gray));
				}
			}
			probe.DockedImage = docked;
			
			// Categories are matched by value. The first probe of a category creates a new group
			// box and adds it to the form.
			for(int i = 0;i < mCategory.Count;i++)
			{
				if(((ProbeCategory)mCategory[i]).CategoryName == catergory)
				{
					((ProbeCategory)mCategory[i]).AddProbe(probe);
					int width = 0;
					for(int j = 0;j < mCategory.Count;j++)
					{
						width += 8;
						width += ((ProbeCategory)mCategory[j]).GroupBox.Size.Width;
					}
					base.Size = new System.Drawing.Size(width + 14,Size.Height);
					UpdateControlSize();
					return;
				}
			}

			ProbeCategory newCategory = new ProbeCategory();
			newCategory.CategoryName = catergory;
			newCategory.AddProbe(probe);
			mCategory.Add(newCategory);
			base.Controls.Add(newCategory.GroupBox);
			UpdateControlSize();
		}

		/// <summary>
		/// Searches the categories in order and undocks the first probe with this ID. An unknown ID
		/// does nothing.
		/// </summary>
		public void UnDockProbe(int id)
		{
			Probe probe = null;
			
			for(int i = 0;i < mCategory.Count;i++)
			{
				probe = ((ProbeCategory)mCategory[i]).GetProbe(id);
				if(probe != null)
					break;
			}
			if(probe != null)
				probe.Docked = false;
		}

		/// <summary>
		/// Flows the group boxes into rows 8 px apart and wraps when a box would pass x = 400. With
		/// widths 200, 150 and 120, the first two sit at x = 8 and 216 and x reaches 374. The third
		/// would end at 494, so it wraps to (8, 64), because each box is 56 high and 2 + 56 + 6 =
		/// 64. The client area then becomes 380 by 126.
		/// </summary>
		protected void UpdateControlSize()
		{
			int	x = 8;
			int	rowHeight = 0;
			int maxRowRight = 0;
			int	rowTop = 2;
			
			for(int i = 0;i < mCategory.Count;i++)
			{
				if(x + ((ProbeCategory)mCategory[i]).GroupBox.Size.Width > 400)
				{
					if(x > maxRowRight)
						maxRowRight = x;
					
					x = 8;
					rowTop = rowTop + rowHeight + 6;
					rowHeight = 0;
				}
				((ProbeCategory)mCategory[i]).GroupBox.Location = new System.Drawing.Point(x,rowTop);
				if(((ProbeCategory)mCategory[i]).GroupBox.Height > rowHeight)
					rowHeight = ((ProbeCategory)mCategory[i]).GroupBox.Height;
				x += ((ProbeCategory)mCategory[i]).GroupBox.Size.Width + 8;
			}

			if(x > maxRowRight)
				maxRowRight = x;
			base.ClientSize = new System.Drawing.Size(maxRowRight + 6,rowTop + rowHeight + 6);
		}

		/// <summary>
		/// Reassigning each CategoryName to itself re-reads the translated caption. Returns early
		/// if the category list has not been created yet.
		/// </summary>
		public override void OnTranslate(object sender,EventArgs e)
		{
			if(mCategory == null)
				return;

			for(int i = 0;i < mCategory.Count;i++)
			{
				((ProbeCategory)mCategory[i]).CategoryName = ((ProbeCategory)mCategory[i]).CategoryName;
			}
			base.OnTranslate(sender, e);
		}

		/// <summary>
		/// Only user closes, or closes whose arguments carry no reason, are turned into a hide.
		/// Other close reasons are let through.
		/// </summary>
		protected void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			FormClosingEventArgs closingArgs = e as FormClosingEventArgs;
			if (closingArgs == null || closingArgs.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{ 
			this.components = new System.ComponentModel.Container();
			this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(282, 66);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVProbeToolBar";
			this.ShowInTaskbar = false;
			this.Text = "Instrument Probes";
			this.mLanguageProvider.SetTranslationID(this, "LKEY_8");
			this.KeyDown += new KeyEventHandler(this.On_KeyDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
		}
		#endregion

		/// <summary>
		/// Escape or Delete, with no modifier keys, ask listeners to release the current probe.
		/// </summary>
		private void On_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyData == Keys.Escape || e.KeyData == Keys.Delete)
			{
				if(ReleaseCurrentProbe != null)
					ReleaseCurrentProbe(this,new EventArgs());
			}
		}
	}
}
