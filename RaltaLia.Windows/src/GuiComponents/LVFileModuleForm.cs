/*
 * Provides a base form for document modules that drives a file manager through the standard file
 * dialogs: create, open, open recent, save, save as, close, import and export. Each operation
 * takes the manager as an argument, and the protected dialogs are configured through the
 * write-only Browser properties. Saving falls back to Save As when a document was never saved or
 * its target cannot be written. The recent-files submenu is rebuilt from the manager's MRU list
 * whenever OnMRUFilesChanged fires. Clicking one of its entries opens that path through the
 * manager stored by SetMRUManager, so SetMRUManager and MRUMenuItem must both be assigned before
 * that happens.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using RaltaLia.Localization;

namespace RaltaLia.Windows.GuiComponents
{
  public class LVFileModuleForm : LVModuleForm
  {
    #region CommonMenuItems
    protected System.Windows.Forms.OpenFileDialog openFileDialog;
    protected System.Windows.Forms.SaveFileDialog saveFileDialog;
    protected System.Windows.Forms.OpenFileDialog importFileDialog;
    protected System.Windows.Forms.SaveFileDialog exportFileDialog;
    private System.Windows.Forms.MenuItem mruMenuItem;

    #endregion

    /// <summary>
    /// Type handed to OpenObselete, Import and Export when the manager cannot handle a file by
    /// itself; subclasses replace it to target their own document class.
    /// </summary>
    protected Type defaultFileType = typeof(LVFile);
    /// <summary>
    /// Manager used only by OnOpenRecentFile; it stays null until SetMRUManager is called.
    /// </summary>
    private LVFileManager mruManager;

    public LVFileModuleForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

    }

    

    /// <summary>
    /// Senders that are not a LVFileManager are ignored. An empty list only disables the menu and
    /// leaves the previous submenu entries in place. Otherwise the submenu is rebuilt in list
    /// order, and each entry's text is the full path that OnOpenRecentFile later opens.
    /// </summary>
    public void OnMRUFilesChanged(object sender, EventArgs e)
    {
      string[] mruList = null;
      if (sender is LVFileManager)
      {
        mruList = ((LVFileManager)sender).MRUFiles;
        if (mruList.Length == 0)
        {
          mruMenuItem.Enabled = false;
          return;
        }
        mruMenuItem.Enabled = true;
        mruMenuItem.MenuItems.Clear();
        for (int i = 0; i < mruList.Length; ++i)
        {
          mruMenuItem.MenuItems.Add(i, new MenuItem(mruList[i],
            new EventHandler(this.OnOpenRecentFile)));
        }
      }
    }

    /// <summary>
    /// Permit to associate a LVFileManager instance to an LVFileModuleForm
    /// </summary>
    /// <param name="aFileMgr">The LVFileManager instance</param>
    public void SetMRUManager(ref LVFileManager aFileMgr)
    {
      mruManager = aFileMgr;
    }

    /// <summary>
    /// The name is the localized prefix followed by the manager's next document number: with prefix
    /// "Doc" and number 3 the document becomes "Doc3". Returns whatever the manager's New returns
    /// for the file.
    /// </summary>
    protected virtual int NewFile(LVFileManager aFileMgr, LVFile aFile)
    {
      aFile.Name = LVLanguage.GetText("LKEY_29", Assembly.GetExecutingAssembly()) +
        aFileMgr.GetNextDocNumber().ToString();
      aFile.Extension = aFileMgr.NewFileDefaultExt;
      return aFileMgr.New(aFile);
    }

    /// <summary>
    /// Tries the manager's normal Open first and uses OpenObselete with defaultFileType only when
    /// Open returns a negative id. Returns -2 when the dialog is cancelled, which callers can tell
    /// apart from a failed open.
    /// </summary>
    protected virtual int OpenFile(LVFileManager aFileMgr)
    {
      if (openFileDialog.ShowDialog() == DialogResult.OK)
      {
        int result = aFileMgr.Open(openFileDialog.FileName);

        if (result < 0)
          result = aFileMgr.OpenObselete(openFileDialog.FileName, this.defaultFileType);
        return result;
      }
      return -2;
    }

    /// <summary>
    /// Returns -1 without touching the manager when the path no longer exists; otherwise it follows
    /// the same Open then OpenObselete fallback as OpenFile.
    /// </summary>
    protected virtual int OpenRecentFile(LVFileManager aFileMgr, string aRecentFileName)
    {
      // if the recent file have been moved or renamed a message will be prompt
      if (!LVFileManager.IsFileExists(aRecentFileName, true))
        return -1;

      int result = aFileMgr.Open(aRecentFileName);

      if (result < 0)
        result = aFileMgr.OpenObselete(aRecentFileName, this.defaultFileType);
      return result;
    }

    /// <summary>
    /// Ids of -1 or out of range do nothing. A never-saved document goes straight to Save As with
    /// ReadOnly cleared. If the in-place save is denied, the document is marked ReadOnly and Save
    /// As is offered instead.
    /// </summary>
    protected virtual void SaveFile(LVFileManager aFileMgr, int fileId)
    {
      if (fileId == -1)
        return;
      
      if ((aFileMgr.NumberOfFiles > 0) && (fileId < aFileMgr.NumberOfFiles))
      {
        try
        {
          if (aFileMgr[fileId].NeverBeenSaved == false)
            aFileMgr.Save(fileId);
          else
          {
            aFileMgr[fileId].ReadOnly = false;
            this.SaveFileAs(aFileMgr, fileId);
          }
        }
        catch (UnauthorizedAccessException)
        {
          aFileMgr[fileId].ReadOnly = true;
          this.SaveFileAs(aFileMgr, fileId);
        }
      }
      
    }

    /// <summary>
    /// Saves every non-null entry by index through SaveFile, which itself decides between Save and
    /// Save As.
    /// </summary>
    protected virtual void SaveAllFile(LVFileManager aFileMgr)
    {
      for (int i = 0; i < aFileMgr.NumberOfFiles; ++i)
      {
        if (aFileMgr[i] != null)
        {
          if (!aFileMgr[i].NeverBeenSaved)
            this.SaveFile(aFileMgr, i);
          else
            this.SaveFile(aFileMgr, i);
        }
      }
    }

    /// <summary>
    /// Loops until the user cancels the dialog or SaveAs succeeds. The dialog is prefilled with the
    /// document name, and an access-denied error shows a message naming the chosen path before
    /// reopening the dialog. Only a successful save clears ReadOnly and NeverBeenSaved.
    /// </summary>
    protected virtual void SaveFileAs(LVFileManager aFileMgr, int fileId)
    {
      if ((aFileMgr.NumberOfFiles > 0) && (fileId < aFileMgr.NumberOfFiles))
      {
        bool mustLoop = false;

        do
        {
          mustLoop = false;
          saveFileDialog.FileName = aFileMgr[fileId].Name;
          if (saveFileDialog.ShowDialog() == DialogResult.OK)
          {
            try
            {
              aFileMgr.SaveAs(fileId, saveFileDialog.FileName);
              aFileMgr[fileId].ReadOnly = false;
              aFileMgr[fileId].NeverBeenSaved = false;
            }
            catch (UnauthorizedAccessException)
            {
              string errorsMessage = LVLanguage.GetText("LKEY_30",
                System.Reflection.Assembly.GetAssembly(typeof(LVFileModuleForm)));

              MessageBox.Show(this,
                String.Format(errorsMessage, saveFileDialog.FileName),
                LVLanguage.GetText("LKEY_1",
                System.Reflection.Assembly.GetEntryAssembly()));

              mustLoop = true;
            }
          }
        }
        while (mustLoop);
      }
    }

    protected virtual void CloseFile(LVFileManager aFileMgr, int fileId)
    {
      CloseFileWithResult(aFileMgr, fileId);
    }

    /// <summary>
    /// Returns None when there was nothing to ask, meaning an id of -1, an out-of-range id or an
    /// unmodified file that is closed silently. Otherwise it returns the user's Yes, No or Cancel,
    /// and the file stays open on Cancel.
    /// </summary>
    protected virtual DialogResult CloseFileWithResult(LVFileManager aFileMgr, int fileId)
    {
      // No file to close
      if (fileId == -1)
        return DialogResult.None;

      if ((aFileMgr.NumberOfFiles > 0) && (fileId < aFileMgr.NumberOfFiles))
      {
        DialogResult result;
        if (aFileMgr[fileId].Modified)
        {
          result = MessageBox.Show(this,
            String.Format(LVLanguage.GetText("LKEY_28",
            Assembly.GetExecutingAssembly()), aFileMgr[fileId].Name),
            Assembly.GetEntryAssembly().GetName().Name,
            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

          switch (result)
          {
            case DialogResult.Yes:
              // If Save As was cancelled the document stays open and the answer becomes Cancel.
              this.SaveFile(aFileMgr, fileId);
              if (aFileMgr[fileId].NeverBeenSaved)
                result = DialogResult.Cancel;
              else
                aFileMgr.Close(fileId);
              break;
            case DialogResult.No:
              aFileMgr.Close(fileId);
              break;
            case DialogResult.Cancel:
              break;
          }
          return result;
        }
        else
          aFileMgr.Close(fileId);
      }
      return DialogResult.None;
    }

    /// <summary>
    /// Closes each non-null entry by index through CloseFile, so every modified document raises its
    /// own save prompt.
    /// </summary>
    protected virtual void CloseAllFile(LVFileManager aFileMgr)
    {
      for (int i = 0; i < aFileMgr.NumberOfFiles; ++i)
      {
        if (aFileMgr[i] != null)
          this.CloseFile(aFileMgr, i);
      }
    }

    /// <summary>
    /// An importable file the manager can already Open is opened directly; otherwise it goes
    /// through Import with defaultFileType. Returns -1 when the dialog is cancelled.
    /// </summary>
    protected virtual int ImportFile(LVFileManager aFileMgr)
    {
      if (importFileDialog.ShowDialog() == DialogResult.OK)
      {
        int importedFile = aFileMgr.Open(importFileDialog.FileName);
        if (importedFile < 0)
          importedFile = aFileMgr.Import(importFileDialog.FileName, this.defaultFileType);
        return importedFile;
      }
      return -1;
    }

    /// <summary>
    /// Exports the manager's current document and needs at least one open file before the dialog is
    /// shown.
    /// </summary>
    protected virtual void ExportFile(LVFileManager aFileMgr)
    {
      if ((aFileMgr.NumberOfFiles > 0) && (exportFileDialog.ShowDialog() == DialogResult.OK))
        aFileMgr.Export(aFileMgr.CurrentID, exportFileDialog.FileName, this.defaultFileType);
    }

    #region Properties
    /// <summary>
    /// Sets the starting folder of all four dialogs at once.
    /// </summary>
    protected String BrowserInitialDir
    {
      set
      {
        openFileDialog.InitialDirectory = value;
        saveFileDialog.InitialDirectory = value;
        importFileDialog.InitialDirectory = value;
        exportFileDialog.InitialDirectory = value;
      }
    }

    protected MenuItem MRUMenuItem
    {
      get { return mruMenuItem; }
      set { mruMenuItem = value; }
    }

    /// <summary>
    /// Applies to the open and save dialogs only; the import and export pair is set through
    /// BrowserImportDefaultExt.
    /// </summary>
    protected String BrowserDefaultExt
    {
      set
      {
        openFileDialog.DefaultExt = value;
        saveFileDialog.DefaultExt = value;
      }
    }

    protected String BrowserImportDefaultExt
    {
      set
      {
        importFileDialog.DefaultExt = value;
        exportFileDialog.DefaultExt = value;
      }
    }

    protected String BrowserFilter
    {
      set
      {
        openFileDialog.Filter = value;
        saveFileDialog.Filter = value;
      }
    }

    protected String BrowserImportFilter
    {
      set
      {
        importFileDialog.Filter = value;
        exportFileDialog.Filter = value;
      }
    }
    #endregion

    #region Private
    #region Designer Generated Code
    /// <summary>
    /// Creates the four dialogs that the Browser properties and file operations rely on, and
    /// enables help for the form through the base class's mHelpProvider.
    /// </summary>
    private void InitializeComponent()
    {
      this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
      this.importFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
      // 
      // LVFileModuleForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(292, 266);
      this.Name = "LVFileModuleForm";
      this.mHelpProvider.SetShowHelp(this, true);

    }
    #endregion

    #region Events
    /// <summary>
    /// The menu item's text is the recent file path placed there by OnMRUFilesChanged.
    /// </summary>
    private void OnOpenRecentFile(object sender, EventArgs e)
    {
      if (sender is MenuItem)
        OpenRecentFile(mruManager, ((MenuItem)sender).Text);
    }
    #endregion
    #endregion
  }
}
