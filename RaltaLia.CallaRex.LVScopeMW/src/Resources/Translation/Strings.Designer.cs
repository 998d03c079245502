namespace RaltaLia.CallaRex.LVScopeMW.Resources.Translation {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RaltaLia.CallaRex.LVScopeMW.Resources.Translation.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrée.
        /// </summary>
        internal static string LKEY_100 {
            get {
                return ResourceManager.GetString("LKEY_100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrée 1.
        /// </summary>
        internal static string LKEY_101 {
            get {
                return ResourceManager.GetString("LKEY_101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrée 2.
        /// </summary>
        internal static string LKEY_102 {
            get {
                return ResourceManager.GetString("LKEY_102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrée 3.
        /// </summary>
        internal static string LKEY_103 {
            get {
                return ResourceManager.GetString("LKEY_103", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrée 4.
        /// </summary>
        internal static string LKEY_104 {
            get {
                return ResourceManager.GetString("LKEY_104", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrée 5.
        /// </summary>
        internal static string LKEY_105 {
            get {
                return ResourceManager.GetString("LKEY_105", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non utilisé.
        /// </summary>
        internal static string LKEY_106 {
            get {
                return ResourceManager.GetString("LKEY_106", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E2.
        /// </summary>
        internal static string LKEY_107 {
            get {
                return ResourceManager.GetString("LKEY_107", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Source.
        /// </summary>
        internal static string LKEY_108 {
            get {
                return ResourceManager.GetString("LKEY_108", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrée.
        /// </summary>
        internal static string LKEY_109 {
            get {
                return ResourceManager.GetString("LKEY_109", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrée 1.
        /// </summary>
        internal static string LKEY_110 {
            get {
                return ResourceManager.GetString("LKEY_110", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrée 2.
        /// </summary>
        internal static string LKEY_111 {
            get {
                return ResourceManager.GetString("LKEY_111", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Trigger Out H.
        /// </summary>
        internal static string LKEY_112 {
            get {
                return ResourceManager.GetString("LKEY_112", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sortie 2 H.
        /// </summary>
        internal static string LKEY_113 {
            get {
                return ResourceManager.GetString("LKEY_113", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 2 mV.
        /// </summary>
        internal static string LKEY_114 {
            get {
                return ResourceManager.GetString("LKEY_114", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 5 mV.
        /// </summary>
        internal static string LKEY_115 {
            get {
                return ResourceManager.GetString("LKEY_115", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 10 mV.
        /// </summary>
        internal static string LKEY_116 {
            get {
                return ResourceManager.GetString("LKEY_116", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 20 mV.
        /// </summary>
        internal static string LKEY_117 {
            get {
                return ResourceManager.GetString("LKEY_117", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 50 mV.
        /// </summary>
        internal static string LKEY_118 {
            get {
                return ResourceManager.GetString("LKEY_118", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 100 mV.
        /// </summary>
        internal static string LKEY_119 {
            get {
                return ResourceManager.GetString("LKEY_119", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 200 mV.
        /// </summary>
        internal static string LKEY_120 {
            get {
                return ResourceManager.GetString("LKEY_120", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 500 mV.
        /// </summary>
        internal static string LKEY_121 {
            get {
                return ResourceManager.GetString("LKEY_121", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 1 V.
        /// </summary>
        internal static string LKEY_122 {
            get {
                return ResourceManager.GetString("LKEY_122", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Échelle.
        /// </summary>
        internal static string LKEY_124 {
            get {
                return ResourceManager.GetString("LKEY_124", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 10 us.
        /// </summary>
        internal static string LKEY_125 {
            get {
                return ResourceManager.GetString("LKEY_125", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 20 us.
        /// </summary>
        internal static string LKEY_126 {
            get {
                return ResourceManager.GetString("LKEY_126", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 50 us.
        /// </summary>
        internal static string LKEY_127 {
            get {
                return ResourceManager.GetString("LKEY_127", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 100 us.
        /// </summary>
        internal static string LKEY_128 {
            get {
                return ResourceManager.GetString("LKEY_128", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 200 us.
        /// </summary>
        internal static string LKEY_129 {
            get {
                return ResourceManager.GetString("LKEY_129", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 500 us.
        /// </summary>
        internal static string LKEY_130 {
            get {
                return ResourceManager.GetString("LKEY_130", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 1 ms.
        /// </summary>
        internal static string LKEY_131 {
            get {
                return ResourceManager.GetString("LKEY_131", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 2 ms.
        /// </summary>
        internal static string LKEY_132 {
            get {
                return ResourceManager.GetString("LKEY_132", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 5 ms.
        /// </summary>
        internal static string LKEY_133 {
            get {
                return ResourceManager.GetString("LKEY_133", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 10 ms.
        /// </summary>
        internal static string LKEY_134 {
            get {
                return ResourceManager.GetString("LKEY_134", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 20 ms.
        /// </summary>
        internal static string LKEY_135 {
            get {
                return ResourceManager.GetString("LKEY_135", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 50 ms.
        /// </summary>
        internal static string LKEY_136 {
            get {
                return ResourceManager.GetString("LKEY_136", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 100 ms.
        /// </summary>
        internal static string LKEY_137 {
            get {
                return ResourceManager.GetString("LKEY_137", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 200 ms.
        /// </summary>
        internal static string LKEY_138 {
            get {
                return ResourceManager.GetString("LKEY_138", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 500 ms.
        /// </summary>
        internal static string LKEY_139 {
            get {
                return ResourceManager.GetString("LKEY_139", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 1 s.
        /// </summary>
        internal static string LKEY_140 {
            get {
                return ResourceManager.GetString("LKEY_140", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 2 s.
        /// </summary>
        internal static string LKEY_141 {
            get {
                return ResourceManager.GetString("LKEY_141", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temps.
        /// </summary>
        internal static string LKEY_142 {
            get {
                return ResourceManager.GetString("LKEY_142", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Échantillonnage.
        /// </summary>
        internal static string LKEY_143 {
            get {
                return ResourceManager.GetString("LKEY_143", resourceCulture);
            }
        }
    }
}
