using System;
using SWF = System.Windows.Forms;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Module that owns a recent files list, loads it at Initialize and saves it again on Dispose.
	/// </summary>
	public abstract class LVFileModule : LVModule
	{

		protected LVFileManager fileManager ;

		public LVFileModule() 
		{
			// By default five recent files are kept under the persistence name "MRU".
			this.fileManager = new LVFileManager(5, "MRU") ;
		}

		public LVFileModule(Int32 aNbRecentFiles, string aRecentFilesPersistName) 
		{
			this.fileManager = new LVFileManager(aNbRecentFiles, aRecentFilesPersistName) ;
		}
		

		#region Méthodes

		/// <summary>
		/// Méthode à surcharger si besoin d'implementer d'autres parties.
		/// </summary>
		/// <returns></returns>
		public virtual int Initialize()
		{
			// Modification since this Initialize is inherited if Module Form is not LVFileModuleForm when Recent and Favorites not set as expected
			if(ModuleForm is LVFileModuleForm)
			{
				// The form is subscribed before the list is loaded, so the load itself raises the
				// change that fills the form's menu.
				this.fileManager.MRUListChanged += new System.EventHandler((ModuleForm as LVFileModuleForm).OnMRUFilesChanged);
				(ModuleForm as LVFileModuleForm).SetMRUManager(ref fileManager);
			}

			// Rechargement de la liste persistante
			this.fileManager.LoadMRUList() ;

			return 0;
		}

		public override void Dispose()
		{
			// The list is saved before base disposal, while the file manager is still usable.
			this.fileManager.SaveMRUList() ;
			base.Dispose();
		}

		#endregion

		#region Propriétés

		public LVFileManager FileManager
		{
			get {return this.fileManager;}
		}

		#endregion
	}
}
