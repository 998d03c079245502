/*
 * Finds, by reflection, the types in DLL files under a directory that derive from both a
 * caller-given type and LVModule. The class derives from MarshalByRefObject, so its methods can be
 * called across an AppDomain boundary.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// LVApplicationFinder represents a class tool for locating LVModules from
	/// a given path.
	/// </summary>
	/// <remarks>
	/// This class can be used with AppDomain to hide assemblies.
	/// </remarks>
	public class ApplicationFinder : System.MarshalByRefObject
	{
		#region Constructors
		public ApplicationFinder()
		{
		}
		#endregion
        #region Methods locating modules in files
		public Type[] SearchForModules(string path, Type moduleType)
		{
			string [] subDirs, files;
			ArrayList modulesFound = new ArrayList();

			//Get sub directories
			subDirs = Directory.GetDirectories(path);
			//Get files
			files = Directory.GetFiles(path);

			// Subdirectories are searched recursively before this directory's own files, so
			// results from deeper folders come first in the array.
			for(int i = 0; i < subDirs.Length; i++)
			{
				Type[] foundModules;

				//Search in sub directories
				foundModules = SearchForModules(subDirs[i], moduleType);

				for(int j = 0; j < foundModules.Length; j++)
				{
					modulesFound.Add(foundModules[j]);
				}
			}

			for(int j = 0; j < files.Length; j++)
			{
				// The extension test ignores case, so files ending in .DLL are included too.
				if(files[j].ToLower().EndsWith(".dll"))
				{
					//Search in files
					try
					{
					   // Any failure loading the file or reading its types skips that whole file
					   // silently.
					   Assembly asm = Assembly.LoadFrom(files[j]);
					   if(asm != null)
					   {
						   Type[] types = asm.GetTypes();
						   for(int i = 0; i < types.Length; i++)
						   {
							   // IsSubclassOf is false for the type itself, so moduleType and
							   // LVModule are never returned, only types derived from both.
							   if((types[i].IsSubclassOf(moduleType))&&(types[i].IsSubclassOf(typeof(LVModule))))
							   {
								   modulesFound.Add(types[i]);
							   }
						   }
					   }
					}
					catch{}
				}
			}

			return ((Type[])modulesFound.ToArray(typeof(Type)));
		}

		/// <summary>
		/// Same test as SearchForModules, but only for files directly in path, without descending
		/// into subdirectories.
		/// </summary>
		public Type[] SearchForModulesInCurrentDirectory(string path, Type moduleType)
		{
			string [] files;
			ArrayList modulesFound = new ArrayList();
			files = Directory.GetFiles(path);

			for(int j = 0; j < files.Length; j++)
			{
				if(files[j].ToLower().EndsWith(".dll"))
				{
					//Search in files
					try
					{
						Assembly asm = Assembly.LoadFrom(files[j]);
						if(asm != null)
						{
							Type[] types = asm.GetTypes();
							for(int i = 0; i < types.Length; i++)
							{
								if((types[i].IsSubclassOf(moduleType))&&(types[i].IsSubclassOf(typeof(LVModule))))
								{
									modulesFound.Add(types[i]);
								}
							}
						}
					}
					catch{}
				}
			}
			return ((Type[])modulesFound.ToArray(typeof(Type)));
		}
		#endregion
	}
}
