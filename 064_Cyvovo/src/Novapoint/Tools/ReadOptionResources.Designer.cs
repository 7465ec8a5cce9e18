namespace Cyvovo.Novapoint.Tools {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ReadOptionResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ReadOptionResources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Tools.Import.OptionsSettings.ReadOptionResources", typeof(ReadOptionResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        
        internal static string AlignmentColumnTitle {
            get {
                return ResourceManager.GetString("AlignmentColumnTitle", resourceCulture);
            }
        }
        
        internal static string AlignmentsPageTitle {
            get {
                return ResourceManager.GetString("AlignmentsPageTitle", resourceCulture);
            }
        }

        internal static string AlignmentsTaskFolderName {
            get {
                return ResourceManager.GetString("AlignmentsTaskFolderName", resourceCulture);
            }
        }
        
        internal static string AlignmentTaskTemplate {
            get {
                return ResourceManager.GetString("AlignmentTaskTemplate", resourceCulture);
            }
        }
        
        internal static string CreateTaskColumnTitle {
            get {
                return ResourceManager.GetString("CreateTaskColumnTitle", resourceCulture);
            }
        }
        
        internal static string ExplanatoryTextForAlignments {
            get {
                return ResourceManager.GetString("ExplanatoryTextForAlignments", resourceCulture);
            }
        }
        
        internal static string FileColumnTitle {
            get {
                return ResourceManager.GetString("FileColumnTitle", resourceCulture);
            }
        }
        
        internal static string GroupColumnTitle {
            get {
                return ResourceManager.GetString("GroupColumnTitle", resourceCulture);
            }
        }
        
        internal static string LengthColumnTitle {
            get {
                return ResourceManager.GetString("LengthColumnTitle", resourceCulture);
            }
        }
        
        internal static string ProfileColumnTitle {
            get {
                return ResourceManager.GetString("ProfileColumnTitle", resourceCulture);
            }
        }
    }
}
