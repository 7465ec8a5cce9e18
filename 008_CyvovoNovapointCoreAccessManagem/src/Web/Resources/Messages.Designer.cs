namespace Cyvovo.Novapoint.Core.AccessManagement.Web.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for the texts of the sign-in and sign-out pages.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Messages() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.AccessManagement.Web.Resources.Messages", typeof(Messages).Assembly);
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
        ///   Looks up a localized string similar to You could not be signed in. Close this page and try again from the program.
        /// </summary>
        internal static string SIGN_IN_FAILED {
            get {
                return ResourceManager.GetString("SIGN_IN_FAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sign-in failed
        /// </summary>
        internal static string SIGN_IN_FAILED_TITLE {
            get {
                return ResourceManager.GetString("SIGN_IN_FAILED_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You are signed in. You can close this page and return to the program.
        /// </summary>
        internal static string SIGN_IN_OK {
            get {
                return ResourceManager.GetString("SIGN_IN_OK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Signed in
        /// </summary>
        internal static string SIGN_IN_OK_TITLE {
            get {
                return ResourceManager.GetString("SIGN_IN_OK_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You are signed out. You can close this page.
        /// </summary>
        internal static string SIGN_OUT_OK {
            get {
                return ResourceManager.GetString("SIGN_OUT_OK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Signed out
        /// </summary>
        internal static string SIGN_OUT_OK_TITLE {
            get {
                return ResourceManager.GetString("SIGN_OUT_OK_TITLE", resourceCulture);
            }
        }
    }
}
