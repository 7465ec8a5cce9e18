namespace Cyvovo.Novapoint.UI.Resources {
    /// <summary>
    ///   A strongly-typed resource class for the texts the server operations write to the user log.
    /// </summary>
    internal class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource1() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.UI.Resources.Resource1", typeof(Resource1).Assembly);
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

        internal static string ServerOperationsCompletedMsg {
            get {
                return ResourceManager.GetString("ServerOperationsCompletedMsg", resourceCulture);
            }
        }

        internal static string ServerOperationsFailedMsg {
            get {
                return ResourceManager.GetString("ServerOperationsFailedMsg", resourceCulture);
            }
        }

        internal static string ServerOperationsTimeSpentMsg {
            get {
                return ResourceManager.GetString("ServerOperationsTimeSpentMsg", resourceCulture);
            }
        }
    }
}
