namespace Cyvovo.Beldalio.Extensions.BrimetoConnect.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
                    resourceMan = new global::System.Resources.ResourceManager("Cyvovo.Beldalio.Extensions.BrimetoConnect.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Downloading {0} from Brimeto Connect.
        /// </summary>
        internal static string DownloadFile {
            get {
                return ResourceManager.GetString("DownloadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloading files from Brimeto Connect.
        /// </summary>
        internal static string DownloadFiles {
            get {
                return ResourceManager.GetString("DownloadFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fetching files from Brimeto Connect.
        /// </summary>
        internal static string FetchingFiles {
            get {
                return ResourceManager.GetString("FetchingFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fetching folders from Brimeto Connect.
        /// </summary>
        internal static string FetchingFolders {
            get {
                return ResourceManager.GetString("FetchingFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fetching projects from Brimeto Connect.
        /// </summary>
        internal static string FetchingProjects {
            get {
                return ResourceManager.GetString("FetchingProjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login to Brimeto Connect was not successful: {0}.
        /// </summary>
        internal static string LoginNotSuccessfull {
            get {
                return ResourceManager.GetString("LoginNotSuccessfull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No file to upload: {0}.
        /// </summary>
        internal static string NoFileToUpload {
            get {
                return ResourceManager.GetString("NoFileToUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to get the projects from Brimeto Connect: {0}.
        /// </summary>
        internal static string UnableToGetProjects {
            get {
                return ResourceManager.GetString("UnableToGetProjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to read {0} for upload: {1}.
        /// </summary>
        internal static string UnableToReadFileForUpload {
            get {
                return ResourceManager.GetString("UnableToReadFileForUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to upload the file to Brimeto Connect: {0}.
        /// </summary>
        internal static string UnableToUploadFile {
            get {
                return ResourceManager.GetString("UnableToUploadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to upload {0} to Brimeto Connect: no project is selected.
        /// </summary>
        internal static string UnableToUploadFileNoProject {
            get {
                return ResourceManager.GetString("UnableToUploadFileNoProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uploading {0} to Brimeto Connect.
        /// </summary>
        internal static string UploadFile {
            get {
                return ResourceManager.GetString("UploadFile", resourceCulture);
            }
        }
    }
}
