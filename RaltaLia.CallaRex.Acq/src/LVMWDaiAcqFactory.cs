using System;
using System.Reflection;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;

namespace RaltaLia.CallaRex.Acq
{
	/// <summary>
	/// Usine permettant l'acquisition des différentes interfaces du contrôleur de base.
	/// </summary>
	public sealed class LVMWDaiAcqFactory : MarshalByRefObject, IFactory, IDisposable {

		// Création d'instances uniques qui doivent être visible 
		// par l'intermédiaires de plus d'une référence distante.
		private static int numInstances = 0;
		
		// Table utilisée pour faire passer des instances différentes pour des interfaces identiques.
		// La clé correspond à l'interface et la valeur à l'instance de la classe à lier.
		private static Hashtable remoteObjects = new Hashtable();

		// On garde une trace de si nous avons fini ou pas.
		private bool disposed = false;

		/// <summary>
		/// Initialise une nouvelle instance de la classe LVMWDaiAcqFactory.
		/// </summary>
		public LVMWDaiAcqFactory() : 
			this(null){}

		/// <summary>
		/// Initialise une nouvelle instance de la classe LVMWDaiAcqFactory.
		/// </summary>
		/// <param name="initParams">le port d'bojet distance..</param>
		public LVMWDaiAcqFactory(object[] initParams) {
			// The default port is used when initParams is null or its first element is not an int.
			// An empty array makes the index throw.
			int port = 9145;
			if (initParams != null && initParams[0] is int)
				port = (int) initParams[0];

			// The static counter rises only after registration succeeds. A failed registration is
			// only printed, and the next instance tries again.
			if (numInstances == 0)
			  {
				try 
				{
					TcpChannel channel = new TcpChannel(port);
					ChannelServices.RegisterChannel(channel, false);
					// In Singleton mode, remote clients share one server-side instance created by
					// remoting. It is separate from instances built here with new.
					RemotingConfiguration.RegisterWellKnownServiceType(typeof(LVMWDaiAcqFactory), "CallaRexAcq.rem", WellKnownObjectMode.Singleton);

					numInstances++;					
				} 
				catch (Exception er)
				{
						Console.WriteLine(er.Message);
				}
           }
		}

		/// <summary>
		/// The finalizer passes false, so SuppressFinalize is reached only through an explicit
		/// dispose.
		/// </summary>
		~LVMWDaiAcqFactory() 
		{
			Dispose(false);
		}


		/// <summary>
		/// Libère toutes les ressources utilisées par cette instance.
		/// </summary>
		public void Dispose() {
		}


		/// <summary>
		/// Obtient le nom de l'usine.
		/// </summary>
		public string ComponentName{
			get{
				// Every factory in the same AppDomain reports the same name.
				return AppDomain.CurrentDomain.FriendlyName;
			}
		}

		/// <summary>
		/// Crée une instance d'une classe qui implémente l'interface passée en paramètre.
		/// </summary>
		/// <param name="interfaceType">Nom de l'interface dont il faut trouver une instance.</param>
		/// <param name="args">Tableau de paramètres à passer au constructeur.</param>
		public object CreateInstance(Type interfaceType, object[] args)
		{
			// Récupérer les types des classes qui se trouvent dans cet assembly.
			Type[] types = GetType().Assembly.GetTypes();
			// Nom de la classe dont il faut instancier un objet.
			string className = String.Empty;
			// Nom de l'assembly dans le quel se trouve la classe instanciée.
			string assemblyName = GetType().Assembly.GetName().Name;

			// Type ne peut pas être nul.
			if(interfaceType == null)
				throw new Exception("interfaceType null");

			// Cherche les classes qui implémentent l'interface passée.
			// Si interfaceType n'est pas une interface, vérifie si le type lui correspond.
			if(interfaceType.IsInterface)
			{
				// On a trouvé le nom de l'interface passée en paramètre.
				foreach(Type type in types)
				{
					// Le type correspond-il à l'interface passée et n'est-ce pas un type interface?
					if(interfaceType.IsAssignableFrom(type))
					{
						// The first match in GetTypes order wins.
						className = type.FullName;
						break;
					}
				}
			}
			else
			{
				// Parcourir les types.
				foreach(Type type in types)
				{
					// Si le type passé en parametre est le même que le type examiné...
					// Considérer celà comme une classe que l'on essaie d'instancier.
					if(interfaceType == type)
					{
						className = type.FullName;
						break;
					}
				}
			}

			// On n'a pas trouvé l'interface qui correspond au type passé..
			// Peut-être s'agit-il d'un autre assembly.
			if(className == String.Empty && GetType().Assembly != interfaceType.Assembly)
			{
				// Récupérer les types de l'assembly dans lequel on va chercher.
				types = interfaceType.Assembly.GetTypes();
				// Récupérer le nom de l'assembly dans lequel on va travailler.
				assemblyName = interfaceType.Assembly.GetName().Name;
				
				// Parcourir les types.
				foreach(Type type in types)
				{
					// Vérifier si le type correspond à l'interface passée et vérifier.
					// Qu'il ne s'agit pas d'une interface.
					if(interfaceType.IsAssignableFrom(type) && !type.IsInterface)
					{
						className = type.FullName;
						break;
					}
				}
			}
            
			// The controller is created once and cached under four interface keys, so a request
			// through any of them reaches the same instance.
			if (className.Equals("RaltaLia.CallaRex.Acq.LVMWDaiController"))
			{
				ObjectHandle controllerHandle;
				controllerHandle = null;
				controllerHandle = (ObjectHandle)remoteObjects[interfaceType];	
				if (controllerHandle == null) 
				{
					try
					{
						// Unlike the other classes, the controller is built with no constructor
						// arguments and does not receive this factory.
						controllerHandle = AppDomain.CurrentDomain.CreateInstance(GetType().Assembly.GetName().Name, className);
					}
					catch (Exception a)
					{
					  // On failure nothing is cached, so a later call tries to create it again.
					  Trace.WriteLine(a.InnerException);
					  return null;
					}

					// On ajoute éagalement les types...
					remoteObjects.Add(typeof(IBufferController), controllerHandle);
					remoteObjects.Add(typeof(IIo), controllerHandle);
					remoteObjects.Add(typeof(IMWDaiController), controllerHandle);
					remoteObjects.Add(typeof(IController), controllerHandle);
				} 
				else if (typeof(IController).IsAssignableFrom(interfaceType)) 
				{
				  throw new Exception("Impossible d'obtenir une deuxième référence sur IMWDaiController.");
				} 
				
				// Only interfaces assignable to IController are refused a second reference. Any
				// other key mapped to this handle returns the shared controller again.
				return controllerHandle.Unwrap();
			}

			// Création d'une instance de la classe correspondant dans le bon assembly...
			// L'instance est crée comme un objet remote.
			ObjectHandle h = AppDomain.CurrentDomain.CreateInstance(assemblyName, className, true, BindingFlags.Default, null, 
				new object[]{this}, null, null);

			// On n'ajoute pas les fournisseurs de données.
			// L'interface recherchée, et on la retourne a celui qui fait la demande.
			if(!typeof(IAcqDataProvider).IsAssignableFrom(interfaceType))
				remoteObjects.Add((object)interfaceType, h);
			
			// Data providers are created fresh on each call and never cached. Other types are
			// stored so GetInstanceOf can find them, and a second CreateInstance for the same key
			// makes Hashtable.Add throw.
			return h.Unwrap();
		}
		
		/// <summary>
		/// Retourner une instance de l'objet.
		/// </summary>
		/// <param name="type">Interface à retourner</param>
		/// <returns>Représente une instance de l'objet</returns>
		public object GetInstanceOf(Type type) 
		{
			// The lookup is by exact Type key. Data providers and types never created return null.
			ObjectHandle h = (ObjectHandle) remoteObjects[type];

			if (h != null) {
				// Unwrap permet de retourner l'objet tel quel.
			  return h.Unwrap();
			} else {
				return null;
			}
		}

		/// <summary>
		/// Non implanté.
		/// </summary>
		/// <param name="interfaceType"></param>
		/// <param name="index"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public object CreateMultiInstance(Type interfaceType, int index, object[] args) 
		{
			throw new Exception("Not implemented");
		}

		/// <summary>
		/// Non implante.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public object GetMultiInstanceOf(Type type, int index) 
		{
			throw new Exception("Not implemented");
		}

		/// <summary>
		/// Non implanté.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public int GetNbInstance(Type type) 
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Définit le temps d'activité illimité de la nouvelle instance.
		/// </summary>
		/// <returns>Temps d'activité illimité</returns>
		public override Object InitializeLifetimeService()
		{
			// A null lease keeps the remote object alive indefinitely.
			return null;
		}
		
		/// <summary>
		/// Implémenter la méthode Dispose.
		/// </summary>
		/// <param name="disposing">libérer les ressources contrôlées.</param>
		protected void Dispose(bool disposing) {
			// Vérifier si Disposed a déjà été appelé.
			if(!disposed)
			{
				// Libérer toutes les ressources gérées ici...
				disposed = true;

				if(disposing) {
					// Supprimer la finalisation.
					// Car on l'a obtenu d'une méthode autre que le finaliseur;
					System.GC.SuppressFinalize(this);
				}
			}
		}
	}
}
