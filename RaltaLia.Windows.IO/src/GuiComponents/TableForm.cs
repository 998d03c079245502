/*
 * Shows a table of values in a tool window and saves its contents as tab-spaced text,
 * space-separated data, Matlab or list-separated files. Callers fill the table through StoreData,
 * show it with ShowTable, and the save button routes through OnSave to one writer per file
 * extension. Every writer reads Table.Data as a list of rows, each row an ArrayList of cells. The
 * variable name is kept between Matlab saves and offered again the next time.
 */
namespace RaltaLia.Windows.GuiComponents
{
	using MatFileIO;
	using System;
	using System.IO;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Resources;
	using System.Windows.Forms;
	using System.Threading;

	using RaltaLia.Localization;
	using RaltaLia.Windows.Forms;
	using RaltaLia.Windows.IO;

	/// <summary>
	/// Summary description for TableForm.
	/// </summary>
	public class TableForm : LVForm, ITranslatableContainer
	{
		private LVLanguagePropertyProvider languageProvider;
		private TableControl tableControl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private int maxWidth;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		/// <summary>
		/// Only stored and exposed through AutoResizeOnShow here.
		/// </summary>
		protected bool autoResizeOnShow = true;
		/// <summary>
		/// Default Matlab variable name, replaced by whatever the user confirms in SaveAsMat.
		/// </summary>
		protected string varName = "Data";

		public TableForm()
		{
			maxWidth = 800;
			maxHeight = 400;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// With this handler, a user closing the window only hides it, so the same instance can
			// be shown again through ShowTable.
			this.Closing += new CancelEventHandler(TableForm_Closing);
		}

		/// <summary>
		/// This constructor sets neither maxWidth nor maxHeight, so they stay 0, and it does not
		/// subscribe to Closing.
		/// </summary>
		public TableForm( uint columns, uint rows )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			tableControl.Columns = columns;
			tableControl.Rows = rows;
		}
        

	
		/// <summary>
		/// Override this function to allow this component to be translated
		/// </summary>
		/// <returns>Returns the Resource manager</returns>
		public ResourceManager GetRessMgr()
		{
			// Gives the translation support the resources of the assembly that holds this form.
			return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
		}

		public int MaxWidth
		{
			set 
			{
				maxWidth = value;
			}
			get 
			{ 
				return maxWidth;
			}
		}

		private int maxHeight;
		public int MaxHeight
		{
			set
			{
				maxHeight = value;
			}
			get
			{
				return maxHeight;
			}
		}

		public int ColumnWidth
		{
			set 
			{ 
				// Write-only, forwarding straight to the table control.
				Table.ColumnWidth = value;
			}
		}

		/// <summary>
		/// Show the TableForm
		/// </summary>
		public virtual void ShowTable()
		{			
			Show();
		}
        

		public TableControl Table
		{
			get { return tableControl; }
		}

		/// <summary>
		/// Store an <code>ArrayList</code> containing data into the Table
		/// </summary>
		/// <param name="newData">new data</param>
		public void StoreData(ArrayList newData)
		{
			tableControl.StoreData(newData);
			// InitTable runs after StoreData so the table is rebuilt from the rows just stored.
			tableControl.InitTable();
		}

		public bool AutoResizeOnShow
		{
			get
			{ 
				return autoResizeOnShow;
			}
			set
			{ 
				autoResizeOnShow = value;
			}
		}
		public string VariableName
		{
			get
			{
				return varName;
			}
			set
			{ 
				varName = value;
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(TableForm));
            this.languageProvider = new LVLanguagePropertyProvider(this.components);
            this.tableControl = new RaltaLia.Windows.Forms.TableControl();
            this.saveButton = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // tableControl
            // 
            this.tableControl.BackColor = System.Drawing.SystemColors.Control;
            this.tableControl.CellBorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableControl.CellHeight = 20;
            this.tableControl.CellWidth = 80;
            this.tableControl.Columns = ((uint)(2u));
            this.tableControl.DataAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.tableControl.DataBackColor = System.Drawing.SystemColors.Control;
            this.tableControl.DataMaxLength = ((uint)(4u));
            this.tableControl.FirstColumnAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableControl.FirstColumnBackColor = System.Drawing.SystemColors.Control;
            this.tableControl.HeaderAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.tableControl.HeaderBackColor = System.Drawing.SystemColors.Control;
            this.tableControl.HeaderDisplay = true;
            this.tableControl.Location = new System.Drawing.Point(8, 32);
            this.tableControl.Name = "tableControl";
            this.tableControl.Rows = ((uint)(10u));
            this.tableControl.Size = new System.Drawing.Size(184, 40);
            this.tableControl.TabIndex = 0;
            // 
            // saveButton
            // 
            this.saveButton.ImageIndex = 0;
            this.saveButton.ImageList = this.imageList;
            this.saveButton.Location = new System.Drawing.Point(8, 8);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(24, 23);
            this.saveButton.TabIndex = 1;
            this.saveButton.Click += new System.EventHandler(this.OnSave);
            // 
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "dat";
            this.saveFileDialog.Filter = "Data Files (*.dat)|*.dat|Text Files (*.txt)|*.txt|Matlab Files (*.mat)|*.mat|Exce" +
    "l Files (*.csv)|*.csv|All files (*.*)|*.*";
            // 
            // TableForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(194, 98);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.tableControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Table";
            this.ResumeLayout(false);

		}


		#endregion

		private void TableForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			FormClosingEventArgs closingArgs = e as FormClosingEventArgs;
			// The cast fails when the event args carry no close reason, and that case is treated
			// like a user close. Other reasons, such as the application shutting down, let the
			// form close.
			if (closingArgs == null || closingArgs.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}

		private void OnSave(object sender, System.EventArgs e)
		{
			if( saveFileDialog.ShowDialog() == DialogResult.OK )
			{
				try
				{
					// The extension match is case-sensitive, so a name ending in ".TXT" falls to
					// the default branch and is saved as .dat.
					switch( Path.GetExtension(saveFileDialog.FileName) )
					{
						case ".txt":
							SaveAsTxt( saveFileDialog.FileName );
							break;
						case ".dat":
							SaveAsDat( saveFileDialog.FileName );
							break;
						case ".mat":
							SaveAsMat( saveFileDialog.FileName );
							break;
						case ".csv":
							SaveAsCsv( saveFileDialog.FileName );
							break;
						default:
							SaveAsDat( saveFileDialog.FileName );
							break;
					}
				}
				catch
				{
					MessageBox.Show(LVLanguage.GetText("LKEY_16", System.Reflection.Assembly.GetExecutingAssembly()), 
						LVLanguage.GetText("LKEY_15", System.Reflection.Assembly.GetExecutingAssembly()),
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}


		protected void SaveAsTxt(string fileName)
		{
			StreamWriter writer = null;
			int previousLength = 0;

			// FileMode.Create truncates an existing file, so an empty table still leaves an empty
			// file behind.
			writer = new StreamWriter(new FileStream(fileName, FileMode.Create));
			if( Table.Data.Count < 1 )
			{
				writer.Close();
				return;
			}
	
			string val;
			for( int i=0; i<Table.Data.Count; i++ ) 
			{					
				for( int j=0; j<((ArrayList)Table.Data[i]).Count; j++ )
				{	
					val = ((ArrayList)Table.Data[i])[j].ToString();
					writer.Write(val);	// print the result
					writer.Write("\t");
					// The previous value's length decides the spacing: a value follows a short one
					// (under 8 characters) with two tabs and a long one with one; the first cell
					// of each row is preceded by nothing, and the check runs before previousLength is
					// updated.
					if( previousLength < 8 )
						writer.Write("\t");
					previousLength = val.Length;
				}	
				// Resetting here keeps one row's last cell from changing the spacing in the next
				// row.
				previousLength = 0;
				writer.Write('\r');
				writer.Write('\n');
			}

			writer.Close();
		}


		protected void SaveAsDat(string fileName)
		{
			StreamWriter writer = null;

			writer = new StreamWriter(new FileStream(fileName, FileMode.Create));
			if( Table.Data.Count < 1 )
			{
				writer.Close();
				return;
			}
	
			string val;
			for( int i=0; i<Table.Data.Count; i++ ) 
			{			
				for( int j=0; j<((ArrayList)Table.Data[i]).Count; j++ )
				{	
					val = ((ArrayList)Table.Data[i])[j].ToString();
					writer.Write( val );	// print the result
					// The separator goes only between cells, so rows carry no trailing space.
					if( j < ((ArrayList)Table.Data[i]).Count - 1 )
						writer.Write(" ");	
				}
				writer.Write('\r');
				writer.Write('\n');
			}

			writer.Close();
		}
		protected void SaveAsMat(string fileName)
		{
			// Unlike the other writers, an empty table leaves no file at all.
			if( Table.Data.Count < 1 )
				return;

			double[] data;
			SaveMatrixForm frmSave;
			int rows, cols;

			// A new file needs no overwrite-or-append choice, so that part of the dialog is
			// hidden.
			if (!File.Exists(fileName))
			{	// file doesn't exist, create new.

				frmSave = new SaveMatrixForm();
				frmSave.ShowSaveFileOptions = false;
				frmSave.VarName = varName;
				AddOwnedForm(frmSave);
				if (frmSave.ShowDialog() != DialogResult.OK )
					return;
				MatFileWriter writer = new MatFileWriter(fileName
					, LVLanguage.GetText("LKEY_3", System.Reflection.Assembly.GetExecutingAssembly()) );
				varName = frmSave.VarName;
				
				rows = Table.Data.Count;
				// The column count comes from row 0 alone, and every row is read with that count.
				cols = ((ArrayList)Table.Data[0]).Count;
				data = new double[rows*cols];
				for( int row=0; row<rows; row++ ) 
					for( int col=0; col<cols; col++ )
						data[row+col*rows] = Convert.ToDouble(((ArrayList)Table.Data[row])[col]);
				writer.WriteVar( varName, data, rows, cols );
			}
			else
			{	// file exists, check to overwrite or append.
				frmSave = new SaveMatrixForm();
				frmSave.ShowSaveFileOptions = true;
				frmSave.VarName = varName;
				AddOwnedForm(frmSave);
				if (frmSave.ShowDialog() != DialogResult.OK )
					return;
				// Overwrite starts a new file through MatFileWriter; otherwise the variable is
				// added to the existing file through MatFileAppender.
				if( frmSave.Overwrite )
				{
					MatFileWriter writer = new MatFileWriter(fileName, LVLanguage.GetText("LKEY_3", System.Reflection.Assembly.GetExecutingAssembly()) );
					varName = frmSave.VarName;
				
					rows = Table.Data.Count;
					cols = ((ArrayList)Table.Data[0]).Count;
					data = new double[rows*cols];
					for( int row=0; row<rows; row++ ) 
						for( int col=0; col<cols; col++ )
							data[row+col*rows] = Convert.ToDouble(((ArrayList)Table.Data[row])[col]);
					writer.WriteVar( varName, data, rows, cols );
				}
				else
				{
					MatFileAppender appender = new MatFileAppender(fileName);
					varName = frmSave.VarName;
				
					rows = Table.Data.Count;
					cols = ((ArrayList)Table.Data[0]).Count;
					data = new double[rows*cols];
					for( int row=0; row<rows; row++ ) 
						for( int col=0; col<cols; col++ )
							data[row+col*rows] = Convert.ToDouble(((ArrayList)Table.Data[row])[col]);
					appender.AppendVar( varName, data, rows, cols );
				}
			}
		}

		protected void SaveAsCsv(string fileName)
		{
			StreamWriter writer = null;

			string val;
			// The list separator of the current culture is used, so the delimiter can be a
			// semicolon rather than a comma. Values are written without quoting.
			string sep = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;

			writer = new StreamWriter(new FileStream(fileName, FileMode.Create));
			if( Table.Data.Count < 1 )
			{
				writer.Close();
				return;
			}
	
			for( int i=0; i<Table.Data.Count; i++ ) 
			{			
				for( int j=0; j<((ArrayList)Table.Data[i]).Count; j++ )
				{	
					val = ((ArrayList)Table.Data[i])[j].ToString();
					writer.Write( val );	// print the result
					if( j < ((ArrayList)Table.Data[i]).Count - 1 )
						writer.Write(sep);	
				}
				// Rows end with CRLF, matching the txt and dat writers.
				writer.Write("\r\n");
			}

			writer.Close();


		}

	}

}
