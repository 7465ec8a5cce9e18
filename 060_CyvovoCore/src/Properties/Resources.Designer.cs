namespace Cyvovo.Core.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Core.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Finish.
        /// </summary>
        internal static string FinishButtonText {
            get {
                return ResourceManager.GetString("FinishButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string FinishChunkCancelText {
            get {
                return ResourceManager.GetString("FinishChunkCancelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group ({0}): {1}.
        /// </summary>
        internal static string GroupCondition {
            get {
                return ResourceManager.GetString("GroupCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The task type definition &#x27;{0}&#x27; ({1}) is not valid here..
        /// </summary>
        internal static string IllegalTaskTypeDefinition {
            get {
                return ResourceManager.GetString("IllegalTaskTypeDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Model type.
        /// </summary>
        internal static string ModelTypeConditionShort {
            get {
                return ResourceManager.GetString("ModelTypeConditionShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object created: {0}.
        /// </summary>
        internal static string ObjectCreated {
            get {
                return ResourceManager.GetString("ObjectCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object removed: {0}.
        /// </summary>
        internal static string ObjectRemoved {
            get {
                return ResourceManager.GetString("ObjectRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object updated: {0}.
        /// </summary>
        internal static string ObjectUpdated {
            get {
                return ResourceManager.GetString("ObjectUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finishing....
        /// </summary>
        internal static string ProgressFormThread_EndWorkerText {
            get {
                return ResourceManager.GetString("ProgressFormThread_EndWorkerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading engine....
        /// </summary>
        internal static string ProgressFormThread_Loading_engine {
            get {
                return ResourceManager.GetString("ProgressFormThread_Loading_engine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read only.
        /// </summary>
        internal static string ReadOnly_Notification {
            get {
                return ResourceManager.GetString("ReadOnly_Notification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saved to file:.
        /// </summary>
        internal static string SavedToFile {
            get {
                return ResourceManager.GetString("SavedToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to and.
        /// </summary>
        internal static string ScriptCommandName_And {
            get {
                return ResourceManager.GetString("ScriptCommandName_And", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Split by fixed width.
        /// </summary>
        internal static string ScriptCommandName_FixedWidthSeparator {
            get {
                return ResourceManager.GetString("ScriptCommandName_FixedWidthSeparator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove column.
        /// </summary>
        internal static string ScriptCommandName_RemoveColumn {
            get {
                return ResourceManager.GetString("ScriptCommandName_RemoveColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove leading lines.
        /// </summary>
        internal static string ScriptCommandName_RemoveLeadingLines {
            get {
                return ResourceManager.GetString("ScriptCommandName_RemoveLeadingLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove trailing lines.
        /// </summary>
        internal static string ScriptCommandName_RemoveTrailingLines {
            get {
                return ResourceManager.GetString("ScriptCommandName_RemoveTrailingLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swap columns.
        /// </summary>
        internal static string ScriptCommandName_SwapColumns {
            get {
                return ResourceManager.GetString("ScriptCommandName_SwapColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trim spaces.
        /// </summary>
        internal static string ScriptCommandName_TrimSpaces {
            get {
                return ResourceManager.GetString("ScriptCommandName_TrimSpaces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Split by separator.
        /// </summary>
        internal static string ScriptCommandName_ValueSeparator {
            get {
                return ResourceManager.GetString("ScriptCommandName_ValueSeparator", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap TreeSelectAllSelected {
            get {
                object obj = ResourceManager.GetObject("TreeSelectAllSelected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeSelectInvert {
            get {
                object obj = ResourceManager.GetObject("TreeSelectInvert", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeUnSelectAllSelected {
            get {
                object obj = ResourceManager.GetObject("TreeUnSelectAllSelected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to get the type registry id from the conversion file {0}.
        /// </summary>
        public static string UnableToGetTyperegistryId {
            get {
                return ResourceManager.GetString("UnableToGetTyperegistryId", resourceCulture);
            }
        }
    }
}
