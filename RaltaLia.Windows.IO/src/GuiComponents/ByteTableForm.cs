/*
 * A Windows Forms tool window that shows one row of byte or word values in a
 * ResizableTableControl, as text in base 10 or base 16, and loads or saves those values in several
 * file formats. Callers push numbers through StoreData(int[]), which formats each one for the
 * current DisplayByte and DisplayBase pair. The radio buttons reparse the stored strings and
 * reformat them when the base changes. Opening a file fills openedData and raises OpenFile but
 * does not touch the table. Every save path parses the table's strings with the current
 * DisplayBase, so the stored text and the base must agree.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.IO;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Resources;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Values live as strings in row 0 of the table; the conversion and save paths all read
	/// Table.Data[0] as an ArrayList of strings.
	/// </summary>
	public class ByteTableForm : RaltaLia.Windows.Forms.LVForm, ITranslatableContainer
	{
		private RaltaLia.Windows.Forms.ResizableTableControl resizableTableControl1;
		private System.ComponentModel.IContainer components;
		private RaltaLia.Windows.Forms.LVRadioButton radioButton10;
		private RaltaLia.Windows.Forms.LVRadioButton radioButton16;
		/// <summary>
		/// Width of one value; together with DisplayBase it picks both the cell's DataMaxLength and
		/// the number format.
		/// </summary>
		private ByteMode displayByte;
		private System.Windows.Forms.Button openButton;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Button writeButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		/// <summary>
		/// Set between WM_ENTERSIZEMOVE and WM_EXITSIZEMOVE; while true, OnResize is swallowed so
		/// the table is laid out once when the drag ends.
		/// </summary>
		private bool resizing;

		protected byte[] openedData;
		/// <summary>
		/// Designer positions of the open and save buttons, kept so DataReadOnly can move the save
		/// button into the first slot when open and write are hidden.
		/// </summary>
		protected Point firstButtonPos;
		protected Point secondButtonPos;
		/// <summary>
		/// Variable name offered and written when saving to a .mat file; updated from the dialog
		/// after each such save.
		/// </summary>
		protected string varName = "Data";
		//Flags used to prevent resize
		private const int WM_ENTERSIZEMOVE = 0x0231;
		private const int WM_EXITSIZEMOVE = 0x0232;

		/// <summary>
		/// Starts in the read-only layout, matching the designer's DataReadOnly = true on the
		/// table. Both button positions must be captured before the save button is moved into the
		/// first slot.
		/// </summary>
		public ByteTableForm()
		{
			InitializeComponent();
			this.displayByte = ByteMode.Byte;
			this.Resize+=new EventHandler(ByteTableForm_Resize);
			this.Closing+=new CancelEventHandler(ByteTableForm_Closing);
			firstButtonPos = this.openButton.Location;
			secondButtonPos = this.saveButton.Location;
			this.openButton.Visible=false;
			this.writeButton.Visible=false;
			this.saveButton.Location=this.firstButtonPos;
		}

		#region Properties
		/// <summary>
		/// Table to display and to manipulate values
		/// </summary>
		public ResizableTableControl Table
		{
			get
			{
				return this.resizableTableControl1;
			}
		}
		/// <summary>
		/// Display Base for values 
		/// If you change this property, you will need to restore your data
		/// </summary>
		public BaseMode DisplayBase
		{
			get 
			{
				return (BaseMode)this.Table.DisplayBaseMode;
			}
			set
			{
				this.Table.DisplayBaseMode = (ResizableTableControl.BaseMode)value;
				// Cell length fits the widest text of one value: byte 255 is 3 decimal or 2 hex
				// digits, word 65535 is 4 hex digits, and 6 digits are allowed for a decimal word.
				if (displayByte==ByteMode.Byte && DisplayBase==BaseMode.Base16)
				{
					this.Table.DataMaxLength = 2;
				}
				else if (displayByte==ByteMode.Byte && DisplayBase==BaseMode.Base10)
				{
					this.Table.DataMaxLength = 3;
				}
				else if (displayByte==ByteMode.Word && DisplayBase==BaseMode.Base16)
				{
					this.Table.DataMaxLength = 4;
				}
				else if (displayByte==ByteMode.Word && DisplayBase==BaseMode.Base10)
				{
					this.Table.DataMaxLength = 6;
				}
			}
		}
		/// <summary>
		/// Set this property to true if you don't allow user to modifiy data
		/// </summary>
		public bool DataReadOnly
		{
			get 
			{
				return this.Table.DataReadOnly;
			}
			set
			{
				// Open and write are both ways to change the data, so they are hidden when
				// read-only; save stays available and shifts to fill the gap.
				this.openButton.Visible=(!value);
				this.writeButton.Visible=(!value);
				if (value) this.saveButton.Location=this.firstButtonPos;
				else this.saveButton.Location = this.secondButtonPos;
				this.Table.DataReadOnly=value;
			}
		}
		/// <summary>
		/// Get a byte[] of the content of the file opened by this Form
		/// Event OpenFile should be triggered in order to retrieve this property
		/// </summary>
		public byte[] OpenedData 
		{
			get
			{
				return this.openedData;
			}
		}
		/// <summary>
		/// Define what kinf of byte we're using to display
		/// Each byte or word
		/// </summary>
		public ByteMode DisplayByte
		{
			get
			{
				return this.displayByte;
			}
			set
			{
				this.displayByte=value;
				// Same length table as the DisplayBase setter; changing the width only resizes
				// cells and does not reformat values already stored.
				if (displayByte==ByteMode.Byte && DisplayBase==BaseMode.Base16)
				{
					this.Table.DataMaxLength = 2;
				}
				else if (displayByte==ByteMode.Byte && DisplayBase==BaseMode.Base10)
				{
					this.Table.DataMaxLength = 3;
				}
				else if (displayByte==ByteMode.Word && DisplayBase==BaseMode.Base16)
				{
					this.Table.DataMaxLength = 4;
				}
				else if (displayByte==ByteMode.Word && DisplayBase==BaseMode.Base10)
				{
					this.Table.DataMaxLength = 6;
				}
			}
		}
		#endregion //Properties

		#region Events
		/// <summary>
		/// This may be used to forward data from this form
		/// If you set DataReadOnly=false, there are 2 ways to modify the data :
		/// 1 - open file from HardDrive, 2 - Write data
		/// For each action, this event is triggered
		/// </summary>
		public event System.EventHandler WriteData;
		/// <summary>
		/// If you have trigerred OpenFile, you have to trigger OpenedData 
		/// to see changes
		/// </summary>
		public event System.EventHandler OpenFile;
		#endregion //Events

		#region Method

		/// <summary>
		/// Title of the matrix in case of save & load in mat format
		/// </summary>
		public string VariableName
		{
			get
			{
				return this.varName;
			}
			set
			{
				this.varName=value;
			}
		}
		/// <summary>
		/// May be your called to show the table
		/// </summary>
		public virtual void ShowTable()
		{
			// Minimum width fits two cells plus the table's left offset on both sides and the
			// frame; with CellWidth 26 at X 8 that is 52 + 16 plus twice the frame border width.
			// The height minimum is kept.
			this.MinimumSize = new Size(
				2*this.Table.CellWidth
				+2*this.Table.Location.X+2*SystemInformation.FrameBorderSize.Width,
				this.MinimumSize.Height);
			this.Show();
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}
		#endregion // Method
		#region Protected Method
		/// <summary>
		/// Convert an int[] to string[] with actual display base
		/// </summary>
		/// <param name="data">int[]</param>
		public void StoreData(int[] data)
		{
			// Formats each number for the current width and base, e.g. 10 becomes "010" as a
			// decimal byte, "0A" as a hex byte or "000A" as a hex word, then replaces the table
			// contents and rebuilds the table.
			int i;
			string[] stringdata = new string[data.Length];
			string format = "";
			if (this.DisplayByte==ByteMode.Byte && DisplayBase==BaseMode.Base10)
			{
				format = "000";
			}
			else if (this.DisplayByte==ByteMode.Byte && DisplayBase==BaseMode.Base16)
			{
				format = "X2";
			}
			else if (this.DisplayByte==ByteMode.Word && DisplayBase==BaseMode.Base10)
			{
				format = "000000";
			}
			else if (this.DisplayByte==ByteMode.Word && DisplayBase==BaseMode.Base16)
			{
				format = "X4";
			}
			for (i=0; i<data.Length; i++)
			{
				stringdata[i] = data[i].ToString(format);
			}
			this.StoreData(stringdata);
			this.Table.InitTable();
		}
		#endregion //PrivateMethod

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Form Resizing Handlers

		// The following codes have been added to avoid resizing the 
		// current form in the designer (keep the default size choosen
		// by the user at runtime), once non-resizable forms are blocked
		// from the designer.

		protected override void OnResize(EventArgs e)
		{
			if(!resizing)
				base.OnResize(e);
		}

		protected override void WndProc(ref Message m)
		{
			if(m.Msg == WM_ENTERSIZEMOVE)
				resizing = true;

			if(m.Msg == WM_EXITSIZEMOVE)
			{
				resizing = false;
				this.OnResize(new EventArgs());
				this.OnSizeChanged(new EventArgs());
			}
			base.WndProc (ref m);
		}

		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ByteTableForm));
            this.radioButton10 = new RaltaLia.Windows.Forms.LVRadioButton();
            this.radioButton16 = new RaltaLia.Windows.Forms.LVRadioButton();
            this.resizableTableControl1 = new RaltaLia.Windows.Forms.ResizableTableControl();
            this.openButton = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.saveButton = new System.Windows.Forms.Button();
            this.writeButton = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // radioButton10
            // 
            this.radioButton10.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton10.Location = new System.Drawing.Point(8, 8);
            this.radioButton10.Name = "radioButton10";
            this.radioButton10.Size = new System.Drawing.Size(32, 24);
            this.radioButton10.TabIndex = 1;
            this.radioButton10.Text = "10";
            this.radioButton10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton10.CheckedChanged += new System.EventHandler(this.radioButton10_CheckedChanged);
            // 
            // radioButton16
            // 
            this.radioButton16.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton16.Checked = true;
            this.radioButton16.Location = new System.Drawing.Point(48, 8);
            this.radioButton16.Name = "radioButton16";
            this.radioButton16.Size = new System.Drawing.Size(32, 24);
            this.radioButton16.TabIndex = 2;
            this.radioButton16.TabStop = true;
            this.radioButton16.Text = "16";
            this.radioButton16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton16.CheckedChanged += new System.EventHandler(this.radioButton16_CheckedChanged);
            // 
            // resizableTableControl1
            // 
            this.resizableTableControl1.BackColor = System.Drawing.SystemColors.Control;
            this.resizableTableControl1.CellBorderStyle = System.Windows.Forms.BorderStyle.None;
            this.resizableTableControl1.CellHeight = 15;
            this.resizableTableControl1.CellWidth = 26;
            this.resizableTableControl1.Columns = 1;
            this.resizableTableControl1.DataAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.resizableTableControl1.DataBackColor = System.Drawing.SystemColors.Control;
            this.resizableTableControl1.DataMaxLength = 2;
            this.resizableTableControl1.DataReadOnly = true;
            this.resizableTableControl1.DisplayBaseMode = RaltaLia.Windows.Forms.ResizableTableControl.BaseMode.Base16;
            this.resizableTableControl1.FirstColumnAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.resizableTableControl1.FirstColumnBackColor = System.Drawing.SystemColors.ControlDark;
            this.resizableTableControl1.HeaderAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.resizableTableControl1.HeaderBackColor = System.Drawing.SystemColors.ControlDark;
            this.resizableTableControl1.HeaderDisplay = false;
            this.resizableTableControl1.Location = new System.Drawing.Point(8, 40);
            this.resizableTableControl1.Name = "resizableTableControl1";
            this.resizableTableControl1.Rows = 1;
            this.resizableTableControl1.Size = new System.Drawing.Size(160, 40);
            this.resizableTableControl1.TabIndex = 3;
            // 
            // openButton
            // 
            this.openButton.ImageIndex = 0;
            this.openButton.ImageList = this.imageList;
            this.openButton.Location = new System.Drawing.Point(96, 8);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(24, 23);
            this.openButton.TabIndex = 4;
            this.openButton.Click += new System.EventHandler(this.OnOpen);
            // 
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // saveButton
            // 
            this.saveButton.ImageIndex = 1;
            this.saveButton.ImageList = this.imageList;
            this.saveButton.Location = new System.Drawing.Point(128, 8);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(24, 23);
            this.saveButton.TabIndex = 5;
            this.saveButton.Click += new System.EventHandler(this.OnSave);
            // 
            // writeButton
            // 
            this.writeButton.ImageIndex = 2;
            this.writeButton.ImageList = this.imageList;
            this.writeButton.Location = new System.Drawing.Point(160, 8);
            this.writeButton.Name = "writeButton";
            this.writeButton.Size = new System.Drawing.Size(24, 23);
            this.writeButton.TabIndex = 6;
            this.writeButton.Click += new System.EventHandler(this.OnWrite);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "dat";
            this.openFileDialog.Filter = "Data Files (*.dat)|*.dat|Matlab Files (*.mat)|*.mat|All files (*.*)|*.*";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "dat";
            this.saveFileDialog.Filter = "Data Files (*.dat)|*.dat|Text Files (*.txt)|*.txt|Matlab Files (*.mat)|*.mat|Exce" +
                "l Files (*.csv)|*.csv|All files (*.*)|*.*";
            // 
            // ByteTableForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(272, 256);
            this.Controls.Add(this.writeButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.openButton);
            this.Controls.Add(this.resizableTableControl1);
            this.Controls.Add(this.radioButton16);
            this.Controls.Add(this.radioButton10);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ByteTableForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "ByteTableForm";
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Table.StoreData takes an ArrayList, so the strings are copied into one in order.
		/// </summary>
		private void StoreData(string[] data)
		{
			ArrayList temp = new ArrayList();
			foreach(string str in data)
			{
				temp.Add(str);
			}
			this.Table.StoreData(temp);	
		}
		#endregion

		/// <summary>
		/// Relays each form resize that gets past OnResize to the table so it reflows its cells.
		/// </summary>
		private void ByteTableForm_Resize(object sender, EventArgs e)
		{
			this.Table.ResizeTable();
		}

		/// <summary>
		/// CheckedChanged fires on both check and uncheck; acting only on the newly checked button
		/// makes a switch convert once.
		/// </summary>
		private void radioButton10_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButton10.Checked)
			{
				// DisplayBase must be set first, because ConvertDataToBaseX picks its output
				// format from it.
				this.DisplayBase = BaseMode.Base10;
				this.ConvertDataToBaseX(10);
			}
		}

		private void radioButton16_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButton16.Checked)
			{
				this.DisplayBase = BaseMode.Base16;
				this.ConvertDataToBaseX(16);
			}
		}

		/// <summary>
		/// Reparses every string in row 0 from the other base and rewrites it in the new format:
		/// going to 10 parses as hex, going to 16 parses as decimal. E.g. byte "FF" becomes 255 and
		/// then "255"; "010" becomes 10 and then "0A". The table must currently hold text in the
		/// other base.
		/// </summary>
		private void ConvertDataToBaseX(int newBase)
		{
			int i;
			string format="";
			if (this.DisplayByte==ByteMode.Byte && DisplayBase==BaseMode.Base10)
			{
				format = "000";
			}
			else if (this.DisplayByte==ByteMode.Byte && DisplayBase==BaseMode.Base16)
			{
				format = "X2";
			}
			else if (this.DisplayByte==ByteMode.Word && DisplayBase==BaseMode.Base10)
			{
				format = "000000";
			}
			else if (this.DisplayByte==ByteMode.Word && DisplayBase==BaseMode.Base16)
			{
				format = "X4";
			}
			// An empty table has nothing to convert; rows after the first are never read.
			if (this.Table.Data.Count==0) return;
			switch (newBase)
			{
				case 10:
				{
					int length = ((ArrayList)this.Table.Data[0]).Count;
					ArrayList newData = new ArrayList();
					for (i=0; i<length; i++)
					{
						newData.Add(
							Convert.ToInt32(((ArrayList)this.Table.Data[0])[i].ToString(),16)
							.ToString(format));
					}
					// Rebuilding after storing makes the cells show the new text.
					this.Table.StoreData(newData);
					this.Table.InitTable();
					break;
				}
				case 16:
				{
					int length = ((ArrayList)this.Table.Data[0]).Count;
					ArrayList newData = new ArrayList();
					for (i=0; i<length; i++)
					{
						newData.Add(
							Convert.ToInt32(((ArrayList)this.Table.Data[0])[i].ToString(),10)
							.ToString(format));
					}
					this.Table.StoreData(newData);
					this.Table.InitTable();
					break;
				}
			}
		}

		private void ByteTableForm_Closing(object sender, CancelEventArgs e)
		{
			// Cancelling the close and hiding instead keeps the form, its data and its event
			// subscribers alive, so ShowTable can show it again.
			e.Cancel=true;
			this.Hide();
		}

		private void OnOpen(object sender, System.EventArgs e)
		{
			if (openFileDialog.ShowDialog()==DialogResult.OK)
			{
				try
				{
					//Get file extension
					switch (Path.GetExtension(openFileDialog.FileName))
					{
						case ".dat":
							this.OpenAsDat(openFileDialog.FileName);
							break;
						case ".mat":
							this.OpenAsMat(openFileDialog.FileName);
							break;
						default:
							this.OpenAsBinary(openFileDialog.FileName);
							break;
					}
				}
				catch
				{
					// Any failure in a reader, such as a token that is not a number, ends in this
					// one message; openedData keeps its earlier value because each reader assigns
					// it only after reading.
					MessageBox.Show(LVLanguage.GetText("LKEY_1",Assembly.GetExecutingAssembly()),LVLanguage.GetText("LKEY_2",Assembly.GetExecutingAssembly()),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
		}

		private void OpenAsDat(string fileName)
		{
			StreamReader sr = null;
			// Caps the number of values kept; i counts down only on non-empty tokens.
			int i = (1024*1024); // 1Mo
			ArrayList temp = new ArrayList();
			string[] list;
			int j = 0;
			sr = new StreamReader( new FileStream(fileName, FileMode.Open));
			// Adjacent separators leave empty strings, e.g. "1, 2\r\n" splits into "1", "", "2",
			// "", ""; the loop skips them without counting them.
			list = sr.ReadToEnd().Split(new char[] {' ', ',' , ';', '\n', '\r'});
			while(i>0 && list.Length > j)
			{
				if(list[j] != "")
				{
					temp.Add(this.DecodeString(list[j]));
					j++;
					i--;
				}
				else
				{
					j++;
				}
			}
			sr.Close();
			// ToArray(typeof(byte)) works because DecodeString returns byte, so every element is a
			// boxed byte.
			this.openedData = (byte[])temp.ToArray(typeof(byte));
			if (this.OpenFile!=null) this.OpenFile(this,new System.EventArgs());			
		}

		private void OpenAsMat(string fileName)
		{
			// Only the first row of the chosen matrix is read, column by column; a null or empty
			// matrix yields an empty openedData and OpenFile is still raised.
			MatFileIO.MatFileReader mfr = new MatFileIO.MatFileReader(fileName);
			MatFileIO.VarInfo[] varInfo = mfr.GetVarInfoList();
			if (varInfo.Length==0)
			{
				MessageBox.Show(LVLanguage.GetText("LKEY_14",Assembly.GetExecutingAssembly()),LVLanguage.GetText("LKEY_13",Assembly.GetExecutingAssembly()),MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			if (varInfo.Length==1)//One matrix found
			{
				double[,] temp = mfr.VarRead(varInfo[0]);
				ArrayList arList = new System.Collections.ArrayList();
				if (temp!=null && temp.GetLength(0) > 0)
				{
					int i = (1024*1024); // 1Mo
					int j=0;
					while(i>0 && temp.GetLength(1) > j)
					{
						// The cast drops the fraction, e.g. 12.7 becomes 12.
						arList.Add((byte)temp[0,j]);
						j++;
						i--;
					}
				}
				this.openedData = (byte[])arList.ToArray(typeof(byte));
				if (this.OpenFile!=null) this.OpenFile(this,new System.EventArgs());			
			}
			else//multiple matrix
			{
				// With several variables the user picks one; cancelling leaves openedData
				// unchanged and raises no OpenFile.
				ChooseMatrixForm matform = new ChooseMatrixForm();
				this.AddOwnedForm(matform);
				int i;
				for (i=0; i<varInfo.Length; i++)
				{
					matform.AddMatrix(varInfo[i]);
				}
				if (matform.ShowDialog()==DialogResult.OK)
				{
					double[,] temp = mfr.VarRead(matform.SelectedMatrix);
					ArrayList arList = new System.Collections.ArrayList();
					if (temp!=null  && temp.GetLength(0) > 0)
					{
						int n = (1024*1024); // 1Mo
						int j=0;
						while(n>0 && temp.GetLength(1) > j)
						{
							arList.Add((byte)temp[0,j]);
							j++;
							n--;
						}
					}
					this.openedData = (byte[])arList.ToArray(typeof(byte));
					if (this.OpenFile!=null) this.OpenFile(this,new System.EventArgs());			
				}
			}
		}

		/// <summary>
		/// A token counts as hex when it contains an h or H anywhere; spaces and those letters are
		/// stripped before parsing, so "1Fh" gives 31 and "20" gives 20. Text that is not a number
		/// in the chosen base throws, and OnOpen reports it.
		/// </summary>
		private byte DecodeString(string str)
		{
			int numberBase = 10;
			str = str.Replace(" ","");
			if (str.IndexOf("h")>=0) 
				numberBase=16;
			str = str.Replace("h","");
			if (str.IndexOf("H")>=0) 
				numberBase=16;
			str = str.Replace("H","");
			return (byte)Convert.ToInt32(str,numberBase);
		}

		/// <summary>
		/// Reads raw bytes one at a time up to the cap or the end of the file; EndOfStreamException
		/// marks the normal end of a shorter file, and the finally closes the reader either way.
		/// </summary>
		private void OpenAsBinary(string fileName)
		{
			//read fileName
			BinaryReader sr = null;
			int n = (1024*1024); // 1Mo
			ArrayList temp = new ArrayList();
			sr = new BinaryReader(new FileStream(fileName, FileMode.Open));
			try
			{
				while (n>0)
				{
					byte tempb = sr.ReadByte();
					temp.Add(tempb);
					n--;
				}
			}
			catch(EndOfStreamException ex)
			{
				System.Diagnostics.Trace.WriteLine("{0} catched and ignored, end of file!",ex.Message);
			}
			finally
			{
				sr.Close();
			}
			this.openedData=(byte[]) temp.ToArray(typeof(byte));
			if (this.OpenFile!=null) this.OpenFile(this,new System.EventArgs());
		}

		private void OnSave(object sender, System.EventArgs e)
		{
			if (saveFileDialog.ShowDialog()==DialogResult.OK)
			{
				try
				{
					//Get file extension
					switch (Path.GetExtension(saveFileDialog.FileName))
					{
						case ".dat":
							this.SaveAsDat(saveFileDialog.FileName);
							break;
						case ".mat":
							this.SaveAsMat(saveFileDialog.FileName);
							break;
                        case ".csv":
                            this.SaveAsCsv(saveFileDialog.FileName);
                            break;
						default:
							this.SaveAsBinary(saveFileDialog.FileName);
							break;
					}

				}
				catch
				{
					// Parse errors and I/O errors from any writer end here with one message.
					MessageBox.Show(LVLanguage.GetText("LKEY_16",Assembly.GetExecutingAssembly()),LVLanguage.GetText("LKEY_15",Assembly.GetExecutingAssembly()),
						MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
		}

		/// <summary>
		/// Writes row 0 as space-separated text in the shape OpenAsDat reads back: hex values get
		/// an h suffix, so "0A" is written as "0Ah" and reloads as 10, while decimal "010" is
		/// written as is. An empty table still creates or truncates the file and leaves it empty.
		/// </summary>
		protected void SaveAsDat(string fileName)
		{
			StreamWriter sw=null;
			string blank=" ";
			sw = new StreamWriter(new FileStream(fileName, FileMode.Create));
			if (this.Table.Data.Count<1)
			{
				sw.Close();
				return;
			}
			for (int i=0; i<((ArrayList)this.Table.Data[0]).Count; i++)
			{
				sw.Write((string)((ArrayList)this.Table.Data[0])[i]);
				if (this.DisplayBase==BaseMode.Base16)
					sw.Write("h");
				if (i<((ArrayList)this.Table.Data[0]).Count-1)
					sw.Write(blank);
			}
			sw.Close();
		}

		/// <summary>
		/// Writes row 0 as a 1 x N row of doubles. For an existing file the dialog also asks
		/// whether to overwrite or append; for a new one it asks only for the name. Cancelling
		/// writes nothing, and an empty table returns before any dialog.
		/// </summary>
		protected void SaveAsMat(string fileName)
		{
			if (this.Table.Data.Count<1) return;
			if (File.Exists(fileName))
			{
				SaveMatrixForm matform = new SaveMatrixForm();
				matform.ShowSaveFileOptions=true;
				matform.VarName=this.varName;
				this.AddOwnedForm(matform);
				if (matform.ShowDialog()==DialogResult.OK)
				{
					if (matform.Overwrite)
					{
						MatFileIO.MatFileWriter mfw = new MatFileIO.MatFileWriter(fileName, LVLanguage.GetText("LKEY_3",Assembly.GetExecutingAssembly()));
						this.varName = matform.VarName;
						double[] OutData = new double[((ArrayList)this.Table.Data[0]).Count];
						int i;
						for (i=0; i<OutData.Length; i++)
						{
							// (int)DisplayBase works as a radix because the enum values are 10 and
							// 16.
							OutData[i] = Convert.ToUInt32((string)((ArrayList)this.Table.Data[0])[i],(int)this.DisplayBase);
						}
						mfw.WriteVar(this.varName , OutData, 1 , OutData.Length);
					}
					else
					{
						MatFileIO.MatFileAppender mfa = new MatFileIO.MatFileAppender(fileName);
						this.varName = matform.VarName;
						double[] OutData = new double[((ArrayList)this.Table.Data[0]).Count];
						int i;
						for (i=0; i<OutData.Length; i++)
						{
							OutData[i] = Convert.ToUInt32((string)((ArrayList)this.Table.Data[0])[i],(int)this.DisplayBase);
						}
						mfa.AppendVar(this.varName , OutData, 1 , OutData.Length);
					}
				}
			}
			else
			{
				SaveMatrixForm matform = new SaveMatrixForm();
				matform.ShowSaveFileOptions=false;
				matform.VarName=this.varName;
				if (matform.ShowDialog()==DialogResult.OK)
				{
					MatFileIO.MatFileWriter mfw = new MatFileIO.MatFileWriter(fileName, LVLanguage.GetText("LKEY_3",Assembly.GetExecutingAssembly()));
					this.varName = matform.VarName;
					double[] OutData = new double[((ArrayList)this.Table.Data[0]).Count];
					int i;
					for (i=0; i<OutData.Length; i++)
					{
						OutData[i] = Convert.ToUInt32((string)((ArrayList)this.Table.Data[0])[i],(int)this.DisplayBase);
					}
					mfw.WriteVar(this.varName , OutData, 1 , OutData.Length);
				}
			}
		}

		/// <summary>
		/// One byte per value in byte mode; an empty table still creates or truncates the file.
		/// Convert.ToByte and ToUInt16 throw on values out of range, and OnSave reports it.
		/// </summary>
		protected void SaveAsBinary(string fileName)
		{
			BinaryWriter sw=null;
			sw = new BinaryWriter(new FileStream(fileName, FileMode.Create));
			if (this.Table.Data.Count<1)
			{
				sw.Close();
				return;
			}
			for (int i=0; i<((ArrayList)this.Table.Data[0]).Count; i++)
			{
				if (this.DisplayByte==ByteMode.Byte)
					sw.Write(Convert.ToByte((string)((ArrayList)this.Table.Data[0])[i],(int)this.DisplayBase));
				else
				{
					int formatData = Convert.ToUInt16((string)((ArrayList)this.Table.Data[0])[i],(int)this.DisplayBase);
					// Words are written high byte first, e.g. hex "1234" gives 0x12 and then 0x34.
					sw.Write((byte)((formatData/256) & 0xFF));
					sw.Write((byte)(formatData & 0xFF));
				}
			}
			sw.Close();
		}

        /// <summary>
        /// Writes every value as decimal text whatever the display base, separated by the current
        /// culture's list separator. When (i + 1) is a multiple of 256 a CRLF replaces the
        /// separator, so indices 0 to 255 form the first line and 256 to 511 the second. The last
        /// value gets no trailing separator.
        /// </summary>
        protected void SaveAsCsv(string fileName)
        {
            StreamWriter sw = null;
            // Get the current system list separator
            string separator = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
            sw = new StreamWriter(new FileStream(fileName, FileMode.Create));
            if (this.Table.Data.Count < 1)
            {
                sw.Close();
                return;
            }
            for (int i = 0; i < ((ArrayList)this.Table.Data[0]).Count; i++)
            {
                uint formatData = Convert.ToUInt32((string)((ArrayList)this.Table.Data[0])[i], (int)this.DisplayBase);

                sw.Write(formatData.ToString());
                if (i >= 255)
                {
                    if ((i + 1) % (256) == 0)
                        sw.Write("\r\n");
                    else
                    {
                        if (i < ((ArrayList)this.Table.Data[0]).Count - 1)
                            sw.Write(separator);
                    }
                }
                else
                {
                    if (i < ((ArrayList)this.Table.Data[0]).Count - 1)
                        sw.Write(separator);
                }

            }
            sw.Close();
        }

		/// <summary>
		/// Only raises WriteData; nothing here reads or changes the table, and nothing happens
		/// without a subscriber.
		/// </summary>
		private void OnWrite(object sender, System.EventArgs e)
		{
			if (this.WriteData!=null) this.WriteData(this,new System.EventArgs());
		}
		#region Enums
		/// <summary>
		/// Width of one value: a byte takes up to 2 hex digits and a word up to 4.
		/// </summary>
		public enum ByteMode
		{
			Byte,
			Word,
		}
		/// <summary>
		/// The numbers double as the radix passed to Convert, and the cast to and from
		/// ResizableTableControl.BaseMode goes by number.
		/// </summary>
		public enum BaseMode
		{
			Base10=10,
			Base16=16,
		}
		#endregion //Enums
	}
}
