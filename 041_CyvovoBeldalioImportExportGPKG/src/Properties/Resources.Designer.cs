namespace Cyvovo.Beldalio.ImportExport.GPKG.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Beldalio.ImportExport.GPKG.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot write to the GeoPackage file..
        /// </summary>
        internal static string CannotWriteToFile {
            get {
                return ResourceManager.GetString("CannotWriteToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature settings.
        /// </summary>
        internal static string FeatureSettingBtn {
            get {
                return ResourceManager.GetString("FeatureSettingBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Schema.
        /// </summary>
        internal static string WriteSchemaBtn {
            get {
                return ResourceManager.GetString("WriteSchemaBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Schema of the GeoPackage.
        /// </summary>
        internal static string WriteSchemaBtnHeading {
            get {
                return ResourceManager.GetString("WriteSchemaBtnHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a feature catalogue, or a template GeoPackage file that exists..
        /// </summary>
        internal static string SelectSchema {
            get {
                return ResourceManager.GetString("SelectSchema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column holding the date a feature starts:.
        /// </summary>
        internal static string StartDateColumn {
            get {
                return ResourceManager.GetString("StartDateColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column holding the date a feature ends:.
        /// </summary>
        internal static string EndDateColumn {
            get {
                return ResourceManager.GetString("EndDateColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Installed GeoPackage feature catalogue.
        /// </summary>
        internal static string InstalledCatalogue {
            get {
                return ResourceManager.GetString("InstalledCatalogue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template GeoPackage file.
        /// </summary>
        internal static string TemplateFile {
            get {
                return ResourceManager.GetString("TemplateFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse....
        /// </summary>
        internal static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeoPackage files (*.gpkg)|*.gpkg.
        /// </summary>
        internal static string GpkgFilter {
            get {
                return ResourceManager.GetString("GpkgFilter", resourceCulture);
            }
        }
    }
}
