namespace Cyvovo.Novapoint.Core.Server.UI {
    /// <summary>
    ///   A strongly-typed resource class for the texts of the model server client's message boxes.
    /// </summary>
    internal class ResourceDialogStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ResourceDialogStrings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.Server.UI.ResourceDialogStrings", typeof(ResourceDialogStrings).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string CouldNotConnectToServer {
            get {
                return ResourceManager.GetString("CouldNotConnectToServer", resourceCulture);
            }
        }

        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
    }
}
