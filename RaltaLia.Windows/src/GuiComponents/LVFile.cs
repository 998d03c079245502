using System;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// A document handled by an LVFileManager. The manager saves the whole object (binary
	/// serialization), so a derived document keeps its data in serializable fields.
	/// </summary>
	[Serializable]
	public class LVFile
	{
		private string mName = "";
		private string mExtension = "";
		private bool mModified;
		[NonSerialized]
		private bool mNeverBeenSaved = true;
		[NonSerialized]
		private bool mReadOnly;
		[NonSerialized]
		private string mPath = "";

		public LVFile()
		{
		}

		/// <summary>
		/// Document name shown to the user: "Document1" for a new one, the file name once saved.
		/// </summary>
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public string Extension
		{
			get { return mExtension; }
			set { mExtension = value; }
		}

		public virtual bool Modified
		{
			get { return mModified; }
			set { mModified = value; }
		}

		public bool NeverBeenSaved
		{
			get { return mNeverBeenSaved; }
			set { mNeverBeenSaved = value; }
		}

		public bool ReadOnly
		{
			get { return mReadOnly; }
			set { mReadOnly = value; }
		}

		/// <summary>
		/// Full path of the file on disk; empty until opened or saved.
		/// </summary>
		internal string FilePath
		{
			get { return mPath; }
			set { mPath = value; }
		}
	}
}
