namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp {
    /// <summary>
    ///   En sterkt typet ressursklasse for å slå opp lokaliserte strenger osv.
    /// </summary>
    // Denne klassen ble generert automatisk av StronglyTypedResourceBuilder
    // -klassen via et verktøy som Den Store Stygge i ressurskompilering og -registrering.
    // For å legge til eller fjerne et medlem, må du overkjøre egenskapsfilen .ResX og
    // deretter kjøre ResGen om igjen (med /str hvis du kompilerer på kommandolinjen) eller
    // slette og gjenskape egenskapsfilen i VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources : Cyvovo.Novapoint.Core.NetworkTools.Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returnerer den bufrede ResourceManager-forekomsten brukt av denne klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overstyrer den gjeldende tråds CurrentUICulture-egenskap for alle
        ///   ressurs-oppslag med den sterkt typede ressursklassen.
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
        ///   Slår opp en lokalisert streng som ligner på Cannot modify read only features..
        /// </summary>
        internal static string CannotModifyReadOnlyFeatures {
            get {
                return ResourceManager.GetString("CannotModifyReadOnlyFeatures", resourceCulture);
            }
        }

        /// <summary>
        ///   Slår opp en lokalisert streng som ligner på Backup....
        /// </summary>
        internal static string CleanupTool_Backup {
            get {
                return ResourceManager.GetString("CleanupTool_Backup", resourceCulture);
            }
        }

        /// <summary>
        ///   Slår opp en lokalisert streng som ligner på Executing: {0}....
        /// </summary>
        internal static string CleanupTool_Executing {
            get {
                return ResourceManager.GetString("CleanupTool_Executing", resourceCulture);
            }
        }

        /// <summary>
        ///   Slår opp en lokalisert streng som ligner på Rollback....
        /// </summary>
        internal static string CleanupTool_Rolback {
            get {
                return ResourceManager.GetString("CleanupTool_Rolback", resourceCulture);
            }
        }

        /// <summary>
        ///   Slår opp en lokalisert streng som ligner på Create missing nodes.
        /// </summary>
        internal static string MethodCreateMissingNodes {
            get {
                return ResourceManager.GetString("MethodCreateMissingNodes", resourceCulture);
            }
        }

        /// <summary>
        ///   Slår opp en lokalisert streng som ligner på User cancel.
        /// </summary>
        internal static string UserCancel {
            get {
                return ResourceManager.GetString("UserCancel", resourceCulture);
            }
        }
    }
}
