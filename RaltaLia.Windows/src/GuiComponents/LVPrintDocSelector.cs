/*
 * A dialog that shows one check box per document name and keeps two tables keyed by name: mTable
 * holds the check boxes and mValuesTable holds the committed true/false choices. OK copies the
 * check box states into the committed values and raises ValuesChanged. Cancel, and any close, copy
 * the committed values back onto the boxes. The form hides instead of closing, so the same
 * instance can be shown again. Setting Documents rebuilds every box and resets every choice to
 * checked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace RaltaLia.Windows.GuiComponents
{
	public class LVPrintDocSelector : RaltaLia.Windows.Forms.LVForm, RaltaLia.Localization.ITranslatableContainer
	{
		private RaltaLia.Windows.Forms.LVButton mOkButton;
		private RaltaLia.Windows.Forms.LVButton mCancelButton;
		private RaltaLia.Windows.Forms.LVGroupBox mGroupBox;
		protected RaltaLia.Windows.Forms.LVLanguagePropertyProvider mLanguageProvider;
		private System.ComponentModel.IContainer components;
		protected string[] mDocuments;
		protected Hashtable mTable;
		protected Hashtable mValuesTable;

		public LVPrintDocSelector()
		{
			InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
			mTable = new Hashtable();
			mValuesTable	= new Hashtable();
			mDocuments = new string[0];
			BuildControl();
			SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
		}

		public System.Resources.ResourceManager GetRessMgr()
		{
			return RaltaLia.Localization.LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		public event EventHandler ValuesChanged;

		/// <summary>
		/// Throws NullReferenceException if aID is not a current document name.
		/// </summary>
		public void ChangedCheckBoxText(string aID, string aTest)
		{
			((CheckBox)mTable[aID]).Text = aTest;
		}

		/// <summary>
		/// Unlike AcceptChanges, this commits one value at once and notifies listeners straight
		/// away.
		/// </summary>
		public void ChangedCheckBoxValue(string aID,bool aChecked)
		{
			((CheckBox)mTable[aID]).Checked = aChecked;
			mValuesTable[aID]=aChecked;

			if(ValuesChanged!= null)
				ValuesChanged(this, new EventArgs());
		}

		/// <summary>
		/// Reading an unknown name unboxes null and throws. Setting a value changes only the
		/// committed table, and the box picks it up on the next CancelChanges.
		/// </summary>
		public bool this[string aDoc]
		{
			get
			{
				return (bool)mValuesTable[aDoc];
			}
			set
			{
				mValuesTable[aDoc] = value;
			}
		}

		public string[] Documents
		{
			get{return mDocuments;}
			set
			{
				mDocuments = value;
				BuildControl();
			}
		}


		/// <summary>
		/// Disposes the old boxes and rebuilds from mDocuments, one box every 28 px, all checked. A
		/// duplicate name makes Hashtable.Add throw. The form height follows the last box: with 3
		/// documents, the last Y is 24 + 2*28 = 80, so the height is 80 + 24 + 120 = 224. With no
		/// documents the size is left unchanged.
		/// </summary>
		protected void BuildControl()
		{
			foreach(CheckBox oldBox in mTable.Values)
			{
				mGroupBox.Controls.Remove(oldBox);
				oldBox.Dispose();
			}
			mTable.Clear();
			mValuesTable.Clear();
			
			CheckBox aBox = null;

			for(int i = 0;i < mDocuments.Length;i++)
			{
				aBox = new CheckBox();
				mGroupBox.Controls.Add(aBox);
				aBox.Location = new System.Drawing.Point(20, 24 + i*28);
				aBox.Name = "checkBox" + i.ToString();
				aBox.Size = new System.Drawing.Size(332, 24);
				aBox.TabIndex = 0;
				aBox.Text = mDocuments[i];
				aBox.Checked = true;
				mTable.Add(mDocuments[i],aBox);
				mValuesTable.Add(mDocuments[i],true);			
			}

			if(aBox != null)
				Size = new System.Drawing.Size(Size.Width,aBox.Location.Y + aBox.Size.Height + 120);
		}

		protected void AcceptChanges()
		{
			for(int i = 0;i < mDocuments.Length;i++)
			{
				mValuesTable[mDocuments[i]] = ((CheckBox)mTable[mDocuments[i]]).Checked;
			}

			if(ValuesChanged != null)
				ValuesChanged(this,new EventArgs());
		}

		protected void CancelChanges()
		{
			for(int i = 0;i < mDocuments.Length;i++)
			{
				((CheckBox)mTable[mDocuments[i]]).Checked = (bool)mValuesTable[mDocuments[i]];	
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mGroupBox = new RaltaLia.Windows.Forms.LVGroupBox();
			this.mOkButton = new RaltaLia.Windows.Forms.LVButton();
			this.mCancelButton = new RaltaLia.Windows.Forms.LVButton();
			this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.SuspendLayout();
			this.mGroupBox.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.mGroupBox.Location = new System.Drawing.Point(16, 16);
			this.mGroupBox.Name = "mGroupBox";
			this.mGroupBox.Size = new System.Drawing.Size(360, 80);
			this.mGroupBox.TabIndex = 0;
			this.mGroupBox.TabStop = false;
			this.mGroupBox.Text = "Documents to print";
			this.mLanguageProvider.SetTranslationID(this.mGroupBox, "LKEY_27");
			this.mOkButton.Anchor = (AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.mOkButton.Location = new System.Drawing.Point(216, 112);
			this.mOkButton.Name = "mOkButton";
			this.mOkButton.TabIndex = 1;
			this.mOkButton.Text = "OK";
			this.mLanguageProvider.SetTranslationID(this.mOkButton, "LKEY_24");
			this.mOkButton.Click += new System.EventHandler(this.mOkButton_Click);
			this.mCancelButton.Anchor = (AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.mCancelButton.DialogResult = DialogResult.Cancel;
            this.mCancelButton.Location = new System.Drawing.Point(304, 112);
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.TabIndex = 2;
			this.mCancelButton.Text = "Cancel";
			this.mLanguageProvider.SetTranslationID(this.mCancelButton, "LKEY_25");
			this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
            this.AcceptButton = mOkButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = mCancelButton;
			this.ClientSize = new System.Drawing.Size(392, 151);
			this.Controls.Add(this.mCancelButton);
			this.Controls.Add(this.mOkButton);
			this.Controls.Add(this.mGroupBox);
			this.Name = "LVPrintDocSelector";
			this.mHelpProvider.SetShowHelp(this, true);
			this.Text = "Print Document Selector";
			this.mLanguageProvider.SetTranslationID(this, "LKEY_26");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// After OK the values were just accepted, so this restore changes nothing. Otherwise it
		/// discards unconfirmed clicks.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			CancelChanges();
			// Mono raises Closing also when ShowDialog ends on the hidden form: that one is let
			// through, with a result, as only then does Mono enable the windows ShowDialog disabled.
			if (Visible)
				e.Cancel = true;
			// A close with no result, such as from the title bar, is reported as Cancel.
			Hide();
			if (DialogResult == DialogResult.None)
				DialogResult = DialogResult.Cancel;
		}

		private void mOkButton_Click(object sender, EventArgs e)
		{
			AcceptChanges();
			Hide();
			// Set once hidden, so that Closing lets it through.
			DialogResult = DialogResult.OK;
		}

		private void mCancelButton_Click(object sender, EventArgs e)
		{
			CancelChanges();
			Hide();
		}
	}
}
