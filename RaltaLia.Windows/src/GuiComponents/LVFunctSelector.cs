/*
 * Shows a modal picker in which the user chooses one module from an array of module infos and may
 * tick a stand-alone option. Several modules appear as an owner-drawn large-icon list whose window
 * size depends on how many there are, while a single module is shown as one icon and label that is
 * selected in advance. OK or double-click stores the chosen index and hides the form, so the
 * caller can still read SelectedFunctionality afterwards. Cancel or any other close resets the
 * selection to -1. Each time the form becomes visible, the selection and checkbox are reset.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Drawing;

namespace RaltaLia.Windows.GuiComponents
{
  public class LVFunctSelector : LVForm, ITranslatableContainer
  {
    /// <summary>
    /// Height reserved for the label, checkbox and buttons around the list; the list height is
    /// added to it.
    /// </summary>
    private const int FRAME_HEIGHT = 175;

    // mode provide informations to know how to paint the bottom list
    private FunctionnalyMode functMode = FunctionnalyMode.Multi;

    // components
    private System.ComponentModel.IContainer components;
    private RaltaLia.Windows.Forms.LVLabel mFunctLbl;
    private System.Windows.Forms.ListView mFunctList;
    private System.Windows.Forms.ImageList mIconList;
    private RaltaLia.Windows.Forms.LVCheckBox mCheckBox;
    private RaltaLia.Windows.Forms.LVButton mOKBtn;
    private RaltaLia.Windows.Forms.LVButton mCancelBtn;
    private LVModule.ModuleInfo[] mModuleInfos;
    private LVLanguagePropertyProvider lvLanguagePropertyProvider1;
    private bool mbShouldBeUsedStandaloneFlag = false;

    /// <summary>
    /// Index into mModuleInfos of the chosen module; -1 makes SelectedFunctionality return null.
    /// </summary>
    private int mSelection = -1; // no selection
    private System.Windows.Forms.PictureBox mPictureBox;
    private System.Windows.Forms.Label mLabel;
    /// <summary>
    /// Tells OnClosing whether the form is going away after OK or double-click, so the chosen
    /// selection is kept.
    /// </summary>
    private bool mOkClicked = false;

    /// <summary>
    /// Mode thresholds: one module is Single, 7 to 9 is MoreThan6, 10 to 12 is MoreThan9 and 13 or
    /// more is MoreThan12. Zero modules or 2 to 6 modules fall into Multi.
    /// </summary>
    public LVFunctSelector(LVModule.ModuleInfo[] moduleInfos)
    {
      if (moduleInfos.Length == 1)
        functMode = FunctionnalyMode.Single;
      else if (moduleInfos.Length > 12)
        functMode = FunctionnalyMode.MoreThan12;
      else if (moduleInfos.Length > 9)
        functMode = FunctionnalyMode.MoreThan9;
      else if (moduleInfos.Length > 6)
        functMode = FunctionnalyMode.MoreThan6;
      else
        functMode = FunctionnalyMode.Multi;

			InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, lvLanguagePropertyProvider1);

      mModuleInfos = new LVModule.ModuleInfo[moduleInfos.Length];
      // The copy shares the module info objects, so the ConnectionMode set later in
      // SelectedFunctionality also shows in the caller's array.
      Array.Copy(moduleInfos, mModuleInfos, moduleInfos.Length);
      int iImages = 0;

      // special case for only one icon
      if (functMode == FunctionnalyMode.Single)
      {
        mSelection = 0;
        mOKBtn.Enabled = true;
        this.mFunctList.Visible = false;
        mFunctLbl.Visible = false;
        this.Size = new Size(296, 192);
        mPictureBox.Visible = true;
        mPictureBox.Image = mModuleInfos[0].Icon;
        mLabel.Visible = true;
        mLabel.Text = mModuleInfos[0].Name;
      }
      else
      {
        // fill the list view
        foreach (LVModule.ModuleInfo setupItem in mModuleInfos)
        {
          mIconList.Images.Add(setupItem.Icon);
          this.mFunctList.Items.Add(new ListViewItem(setupItem.Name, iImages++));
        }
        // The 40-pixel icon size must be set before SetIconSpacing, which adds the image height to
        // the vertical spacing.
        mIconList.ImageSize = new Size(40, 40);
        SetIconSpacing();
				// The width is fixed first so the list lays out its items at the final width. The
				// lowest item bottom is then measured and added to FRAME_HEIGHT: eight modules
				// whose last item ends at 150 give 320 by 325. Multi keeps a fixed 320 by 305.
				if (functMode == FunctionnalyMode.MoreThan6)
					base.Size = new Size(320, FRAME_HEIGHT);
				else if (functMode == FunctionnalyMode.MoreThan9)
					base.Size = new Size(403, FRAME_HEIGHT);
				else if (functMode == FunctionnalyMode.MoreThan12)
					base.Size = new Size(403, FRAME_HEIGHT);
				else
					base.Size = new Size(320,305);
				int listViewHeight = GetListViewHeight();
				if (functMode == FunctionnalyMode.MoreThan6)
					base.Size = new Size(320, FRAME_HEIGHT + listViewHeight);
				else if (functMode == FunctionnalyMode.MoreThan9)
					base.Size = new Size(403, FRAME_HEIGHT + listViewHeight);
				else if (functMode == FunctionnalyMode.MoreThan12)
					base.Size = new Size(403, FRAME_HEIGHT + listViewHeight);
				else
					base.Size = new Size(320,305);
			}

			// Applies the translation IDs to the controls using the current UI culture after all
			// sizing is done.
			base.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);

    }

    private void SetIconSpacing()
    {
      // If mFunctList items are only texts (no images) the texts are wrapped
      // after 90 pixels which give a size 3 lines on items which can have a
      // length up to 10 words!
      // To allow the display of full words we calculate the space taken by
      // each functionality's text. To do that we use the Graphics.MeasureString
      // method with a size of 82 pixels for the width of the container and 500
      // pixels for the Height which shouldn't block the algorithm but haven't
      // been tested with a high number of words
      Graphics g = Graphics.FromHwnd(mFunctList.Handle);

      StringFormat strFormat = new StringFormat();
      strFormat.Alignment = StringAlignment.Center;

      SizeF maxSizes = new SizeF(82, 500);
      if (mFunctList.Items.Count > 0)
        maxSizes = new SizeF(mFunctList.Items[0].Bounds.Width, 500);

      int textHeight = 0;
      foreach (LVModule.ModuleInfo setupItem in mModuleInfos)
      {
        SizeF sizes = g.MeasureString(setupItem.Name, mFunctList.Font,
          maxSizes, strFormat);

        if (sizes.Height > textHeight)
          textHeight = (int)sizes.Height;
      }

      // calculate Spacing
      // define max Heigth
      int cx = 82;
      if (mFunctList.Items.Count > 0)
        cx = mFunctList.Items[0].Bounds.Width;
      // Vertical spacing is the icon height plus the tallest wrapped name plus 5. The message
      // takes the width in the low word and the height in the high word: cx 82 and cy 75 pack to
      // 82 | (75 << 16).
      int cy = mFunctList.LargeImageList.ImageSize.Height +
        textHeight + 5;
      int iList = (cx) | (cy << 16);

      // LVM_SETICONSPACING = 0x1035
      Win32.SendMessage((uint)mFunctList.Handle.ToInt32(), 0x1035, 0, iList);
    }

    /// <summary>
    /// Returns the largest item bottom edge in list coordinates, or 0 for an empty list.
    /// </summary>
    private int GetListViewHeight()
    {
      int height = 0;
      foreach (ListViewItem aItem in mFunctList.Items)
      {
        if (aItem.Bounds.Bottom > height)
          height = aItem.Bounds.Bottom;
      }

      return height;
    }

    #region ITranslatableContainer Members
    public System.Resources.ResourceManager GetRessMgr()
    {
      return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
    }
    #endregion

    #region Properties
    /// <summary>
    /// Reading this property has a side effect: it writes ConnectionMode on the chosen module,
    /// StandAlone when the checkbox is ticked and Connect otherwise. It returns null after cancel
    /// or close.
    /// </summary>
    public LVModule.ModuleInfo SelectedFunctionality
    {
      get
      {
        if (mSelection > -1)
        {
          if (!mCheckBox.Checked)
            mModuleInfos[mSelection].ConnectionMode = ModuleConnectionMode.Connect;
          else
            mModuleInfos[mSelection].ConnectionMode = ModuleConnectionMode.StandAlone;
          return mModuleInfos[mSelection];
        }
        return null;
      }
    }

    /// <summary>
    /// Mirrors the checkbox state, which mCheckBox_CheckedChanged keeps in sync.
    /// </summary>
    public bool ShouldBeUsedStandalone
    {
      get
      {
        return mbShouldBeUsedStandaloneFlag;
      }
    }
    #endregion

    #region Events
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Designer Generated Code

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.mFunctLbl = new RaltaLia.Windows.Forms.LVLabel();
      this.mFunctList = new System.Windows.Forms.ListView();
      this.mIconList = new System.Windows.Forms.ImageList(this.components);
      this.mCheckBox = new RaltaLia.Windows.Forms.LVCheckBox();
      this.mOKBtn = new RaltaLia.Windows.Forms.LVButton();
      this.mCancelBtn = new RaltaLia.Windows.Forms.LVButton();
      this.lvLanguagePropertyProvider1 = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
      this.mPictureBox = new System.Windows.Forms.PictureBox();
      this.mLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.mPictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // mFunctLbl
      // 
      this.mFunctLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.mFunctLbl.Location = new System.Drawing.Point(16, 8);
      this.mFunctLbl.Name = "mFunctLbl";
      this.mFunctLbl.Size = new System.Drawing.Size(320, 16);
      this.mFunctLbl.TabIndex = 0;
      this.mFunctLbl.Text = "Functionality 1";
      this.lvLanguagePropertyProvider1.SetTranslationID(this.mFunctLbl, "LKEY_3");
      // 
      // mFunctList
      // 
      this.mFunctList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.mFunctList.HideSelection = false;
      this.mFunctList.LargeImageList = this.mIconList;
      this.mFunctList.Location = new System.Drawing.Point(16, 32);
      this.mFunctList.MultiSelect = false;
      this.mFunctList.Name = "mFunctList";
      this.mFunctList.OwnerDraw = true;
      this.mFunctList.Size = new System.Drawing.Size(280, 168);
      this.mFunctList.TabIndex = 1;
      this.mFunctList.UseCompatibleStateImageBehavior = false;
      this.mFunctList.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.mFunctList_DrawItem);
      this.mFunctList.SelectedIndexChanged += new System.EventHandler(this.mFunctList_SelectedIndexChanged);
      this.mFunctList.DoubleClick += new System.EventHandler(this.OnDoubleClick);      
      // 
      // mIconList
      // 
      this.mIconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
      this.mIconList.ImageSize = new System.Drawing.Size(16, 16);
      this.mIconList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // mCheckBox
      // 
      this.mCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.mCheckBox.Location = new System.Drawing.Point(16, 208);
      this.mCheckBox.Name = "mCheckBox";
      this.mCheckBox.Size = new System.Drawing.Size(320, 16);
      this.mCheckBox.TabIndex = 2;
      this.mCheckBox.Text = "Work in stand-alone mode 1";
      this.lvLanguagePropertyProvider1.SetTranslationID(this.mCheckBox, "LKEY_4");
      this.mCheckBox.CheckedChanged += new System.EventHandler(this.mCheckBox_CheckedChanged);
      // 
      // mOKBtn
      // 
      this.mOKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.mOKBtn.Enabled = false;
      this.mOKBtn.Location = new System.Drawing.Point(144, 232);
      this.mOKBtn.Name = "mOKBtn";
      this.mOKBtn.Size = new System.Drawing.Size(75, 23);
      this.mOKBtn.TabIndex = 3;
      this.mOKBtn.Text = "OK 1";
      this.lvLanguagePropertyProvider1.SetTranslationID(this.mOKBtn, "LKEY_5");
      this.mOKBtn.Click += new System.EventHandler(this.OnOkClick);
      // 
      // mCancelBtn
      // 
      this.mCancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.mCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.mCancelBtn.Location = new System.Drawing.Point(232, 232);
      this.mCancelBtn.Name = "mCancelBtn";
      this.mCancelBtn.Size = new System.Drawing.Size(75, 23);
      this.mCancelBtn.TabIndex = 4;
      this.mCancelBtn.Text = "Cancel 1";
      this.lvLanguagePropertyProvider1.SetTranslationID(this.mCancelBtn, "LKEY_6");
      this.mCancelBtn.Click += new System.EventHandler(this.OnCancelClick);
      // 
      // mPictureBox
      // 
      this.mPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.mPictureBox.Location = new System.Drawing.Point(136, 40);
      this.mPictureBox.Name = "mPictureBox";
      this.mPictureBox.Size = new System.Drawing.Size(40, 40);
      this.mPictureBox.TabIndex = 5;
      this.mPictureBox.TabStop = false;
      this.mPictureBox.Visible = false;
      // 
      // mLabel
      // 
      this.mLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.mLabel.Location = new System.Drawing.Point(16, 16);
      this.mLabel.Name = "mLabel";
      this.mLabel.Size = new System.Drawing.Size(280, 23);
      this.mLabel.TabIndex = 6;
      this.mLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.mLabel.Visible = false;
      // 
      // LVFunctSelector
      // 
      this.AcceptButton = this.mOKBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.mCancelBtn;
      this.ClientSize = new System.Drawing.Size(314, 273);
      this.Controls.Add(this.mCancelBtn);
      this.Controls.Add(this.mOKBtn);
      this.Controls.Add(this.mCheckBox);
      this.Controls.Add(this.mFunctList);
      this.Controls.Add(this.mFunctLbl);
      this.Controls.Add(this.mLabel);
      this.Controls.Add(this.mPictureBox);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.Name = "LVFunctSelector";
      this.mHelpProvider.SetShowHelp(this, true);
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Functionality  Selection 1";
      this.TopMost = true;
      this.lvLanguagePropertyProvider1.SetTranslationID(this, "LKEY_7");
      this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
      this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
      ((System.ComponentModel.ISupportInitialize)(this.mPictureBox)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
    /// <summary>
    /// Showing the form again discards any earlier choice, except in Single mode where the only
    /// module stays selected, and it clears the stand-alone checkbox.
    /// </summary>
    private void OnVisibleChanged(object sender, EventArgs e)
    {
      if (this.Visible)
      {
        // Select first item
        if (functMode == FunctionnalyMode.Single)
        {
          mSelection = 0;
          mOKBtn.Enabled = true;
        }
        else
        {
          mSelection = -1; // no selection
          mOKBtn.Enabled = false;
        }
        ((CheckBox)mCheckBox).Checked = false;
      }
    }

    /// <summary>
    /// In list mode the OK button is enabled only while an item is selected, so index 0 of
    /// SelectedIndices exists. Hiding rather than disposing keeps the form alive so that
    /// SelectedFunctionality can be read after the dialog returns.
    /// </summary>
    private void OnOkClick(object sender, EventArgs e)
    {
      mOkClicked = true;
      if (functMode == FunctionnalyMode.Single)
        mSelection = 0;
      else
        mSelection = mFunctList.SelectedIndices[0];
      this.DialogResult = DialogResult.OK;
      this.Hide();
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
      mSelection = -1;
      this.Close();
    }

    private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (!mOkClicked)
        mSelection = -1;
    }

    /// <summary>
    /// This only keeps the OK button in step with the list; the index itself is captured when OK or
    /// double-click is handled.
    /// </summary>
    private void mFunctList_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (mFunctList.SelectedItems.Count > 0)
        mOKBtn.Enabled = true;
      else
      {
        mOKBtn.Enabled = false;
        mSelection = -1;
      }
    }

    private void mCheckBox_CheckedChanged(object sender, System.EventArgs e)
    {
      if (mCheckBox.Checked)
      {
        mbShouldBeUsedStandaloneFlag = true;
        return;
      } 
      mbShouldBeUsedStandaloneFlag = false;
    }

    /// <summary>
    /// Does the same work as OnOkClick.
    /// </summary>
    private void OnDoubleClick(object sender, System.EventArgs e)
    {
      mOkClicked = true;
      if (functMode == FunctionnalyMode.Single)
        mSelection = 0;
      else
        mSelection = mFunctList.SelectedIndices[0];
      this.DialogResult = DialogResult.OK;
      this.Hide();
    }
    /// <summary>
    /// Selected items fall back to default drawing so the highlight shows. Other items draw the
    /// icon at the item position, with the name centred below it after a 2-pixel margin in an
    /// 8-point font, wrapped to the item width.
    /// </summary>
    private void mFunctList_DrawItem(object sender, DrawListViewItemEventArgs e)
    {
      int margin = 2;
      StringFormat strFormat = new StringFormat();
      strFormat.Alignment = StringAlignment.Center;
      Font aFont = new Font(e.Item.Font.FontFamily, 8);
      SizeF containerSize = new SizeF(e.Bounds.Width, 500);
      SizeF textSize = e.Graphics.MeasureString(e.Item.Text, aFont, containerSize, strFormat);

      if (e.Item.Selected)
        e.DrawDefault = true;
      else
      {
        e.Graphics.DrawImage(e.Item.ImageList.Images[e.Item.ImageIndex],
          e.Item.Position);
        e.Graphics.DrawString(e.Item.Text, aFont, Brushes.Black,
          new RectangleF(e.Item.Bounds.X, e.Item.Position.Y +
          e.Item.ImageList.ImageSize.Height + margin, e.Item.Bounds.Width,
          textSize.Height), strFormat);
      }
    }
    #endregion
  }
}
