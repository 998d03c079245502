using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using RaltaLia.Localization;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Open documents of a file module and its list of recent files (MRU). Documents are stored
	/// as binary-serialized LVFile objects; the list is kept in a text file named after the
	/// persistence name, in the program's folder under the user's application data.
	/// </summary>
	public class LVFileManager
	{
		private ArrayList mFiles = new ArrayList();
		private ArrayList mMRUFiles = new ArrayList();
		private int mNbRecentFiles;
		private string mPersistName;
		private int mCurrentID = -1;
		private int mDocNumber;
		private string mNewFileDefaultExt = "";

		/// <summary>
		/// Raised when the recent files list changes (sender: this manager).
		/// </summary>
		public event EventHandler MRUListChanged;

		public LVFileManager(int nbRecentFiles, string persistName)
		{
			mNbRecentFiles = nbRecentFiles;
			mPersistName = persistName;
		}

		#region Properties
		public string[] MRUFiles
		{
			get { return (string[])mMRUFiles.ToArray(typeof(string)); }
		}

		public string NewFileDefaultExt
		{
			get { return mNewFileDefaultExt; }
			set { mNewFileDefaultExt = value; }
		}

		/// <summary>
		/// Number of document slots; a closed document leaves a null slot.
		/// </summary>
		public int NumberOfFiles
		{
			get { return mFiles.Count; }
		}

		public LVFile this[int id]
		{
			get { return (id >= 0 && id < mFiles.Count) ? (LVFile)mFiles[id] : null; }
		}

		public int CurrentID
		{
			get { return mCurrentID; }
			set { mCurrentID = value; }
		}

		public LVFile CurrentFile
		{
			get { return this[mCurrentID]; }
		}

		/// <summary>
		/// Full name of the recent files list.
		/// </summary>
		protected string MRUFileName
		{
			get
			{
				Assembly aEntry = Assembly.GetEntryAssembly();
				string aProgram = aEntry != null ? aEntry.GetName().Name : "RaltaLia";
				return Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(
					Environment.SpecialFolder.ApplicationData), "RaltaLia"), aProgram), mPersistName + ".mru");
			}
		}
		#endregion

		#region Documents
		public int GetNextDocNumber()
		{
			return ++mDocNumber;
		}

		/// <summary>
		/// Adds a new, never saved document and makes it current; returns its id.
		/// </summary>
		public int New(LVFile paramFile)
		{
			paramFile.NeverBeenSaved = true;
			return Add(paramFile);
		}

		/// <summary>
		/// Opens a document saved by this manager; returns its id, or -1 when the file cannot be
		/// read as a document.
		/// </summary>
		public int Open(string paramPath)
		{
			return Open(paramPath, new BinaryFormatter());
		}

		/// <summary>
		/// Opens a document saved by an older version of the program, reading it as paramType
		/// whatever the type and assembly version it was saved with; -1 on failure.
		/// </summary>
		public int OpenObselete(string paramPath, Type paramType)
		{
			BinaryFormatter aFormatter = new BinaryFormatter();
			aFormatter.Binder = new ObsoleteBinder(paramType);
			return Open(paramPath, aFormatter);
		}

		/// <summary>
		/// Opens a foreign file as a new document of paramType: it is never written back unless
		/// the user picks a name (Save goes through Save As).
		/// </summary>
		public int Import(string paramPath, Type paramType)
		{
			int aId = OpenObselete(paramPath, paramType);
			if (aId >= 0)
			{
				this[aId].NeverBeenSaved = true;
				this[aId].Modified = true;
				this[aId].FilePath = "";
			}
			return aId;
		}

		/// <summary>
		/// Writes a copy of the document to paramPath; the document keeps its own file.
		/// </summary>
		public void Export(int id, string paramPath, Type paramType)
		{
			Write(this[id], paramPath);
		}

		/// <summary>
		/// Writes the document to its file. Throws UnauthorizedAccessException when the file
		/// cannot be written.
		/// </summary>
		public void Save(int id)
		{
			LVFile aFile = this[id];
			Write(aFile, aFile.FilePath);
			aFile.Modified = false;
			aFile.NeverBeenSaved = false;
		}

		public void SaveAs(int id, string paramPath)
		{
			LVFile aFile = this[id];
			Write(aFile, paramPath);
			aFile.FilePath = paramPath;
			aFile.Name = Path.GetFileName(paramPath);
			aFile.Modified = false;
			AddToMRU(paramPath);
		}

		/// <summary>
		/// Closes the document (its slot becomes null); the last open document becomes current.
		/// </summary>
		public void Close(int id)
		{
			if (id < 0 || id >= mFiles.Count)
				return;
			mFiles[id] = null;
			mCurrentID = -1;
			for (int i = mFiles.Count - 1; i >= 0 && mCurrentID < 0; i--)
				if (mFiles[i] != null)
					mCurrentID = i;
		}

		public void CloseAll()
		{
			mFiles.Clear();
			mCurrentID = -1;
		}

		/// <summary>
		/// True when the file exists; otherwise, when paramShowMessage is set, tells the user.
		/// </summary>
		public static bool IsFileExists(string paramPath, bool paramShowMessage)
		{
			if (File.Exists(paramPath))
				return true;
			if (paramShowMessage)
				MessageBox.Show(String.Format(LVLanguage.GetText("LKEY_31", typeof(LVFileManager).Assembly), paramPath),
					LVLanguage.GetText("LKEY_23", typeof(LVFileManager).Assembly), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}

		private int Add(LVFile paramFile)
		{
			mFiles.Add(paramFile);
			mCurrentID = mFiles.Count - 1;
			return mCurrentID;
		}

		private int Open(string paramPath, BinaryFormatter paramFormatter)
		{
			LVFile aFile;
			try
			{
				using (FileStream aStream = new FileStream(paramPath, FileMode.Open, FileAccess.Read))
					aFile = paramFormatter.Deserialize(aStream) as LVFile;
			}
			catch (Exception)
			{
				return -1;
			}
			if (aFile == null)
				return -1;
			aFile.FilePath = paramPath;
			aFile.Name = Path.GetFileName(paramPath);
			aFile.NeverBeenSaved = false;
			aFile.Modified = false;
			AddToMRU(paramPath);
			return Add(aFile);
		}

		private void Write(LVFile paramFile, string paramPath)
		{
			using (FileStream aStream = new FileStream(paramPath, FileMode.Create, FileAccess.Write))
				new BinaryFormatter().Serialize(aStream, paramFile);
		}

		/// <summary>
		/// Reads the saved root object as the given type, and every other type by its name in the
		/// assemblies loaded now.
		/// </summary>
		private class ObsoleteBinder : SerializationBinder
		{
			private Type mType;

			public ObsoleteBinder(Type paramType)
			{
				mType = paramType;
			}

			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName.Substring(typeName.LastIndexOf('.') + 1) == mType.Name)
					return mType;
				foreach (Assembly aAssembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type aType = aAssembly.GetType(typeName);
					if (aType != null)
						return aType;
				}
				return Type.GetType(typeName + ", " + assemblyName);
			}
		}
		#endregion

		#region Recent files
		/// <summary>
		/// Reads the recent files list and raises MRUListChanged.
		/// </summary>
		public void LoadMRUList()
		{
			mMRUFiles.Clear();
			try
			{
				if (File.Exists(MRUFileName))
					foreach (string aLine in File.ReadAllLines(MRUFileName))
						if (aLine.Length > 0 && mMRUFiles.Count < mNbRecentFiles)
							mMRUFiles.Add(aLine);
			}
			catch (IOException)
			{
			}
			OnMRUListChanged();
		}

		public void SaveMRUList()
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(MRUFileName));
				File.WriteAllLines(MRUFileName, MRUFiles);
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		/// <summary>
		/// Puts the path first in the list, keeping at most the number of recent files.
		/// </summary>
		private void AddToMRU(string paramPath)
		{
			string aPath = Path.GetFullPath(paramPath);
			for (int i = mMRUFiles.Count - 1; i >= 0; i--)
				if (String.Compare((string)mMRUFiles[i], aPath, true) == 0)
					mMRUFiles.RemoveAt(i);
			mMRUFiles.Insert(0, aPath);
			while (mMRUFiles.Count > mNbRecentFiles)
				mMRUFiles.RemoveAt(mMRUFiles.Count - 1);
			OnMRUListChanged();
		}

		private void OnMRUListChanged()
		{
			EventHandler aHandler = MRUListChanged;
			if (aHandler != null)
				aHandler(this, EventArgs.Empty);
		}
		#endregion
	}
}
