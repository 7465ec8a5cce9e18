namespace Cyvovo.Novapoint.Core.UI {
    /// <summary>
    ///   A strongly-typed resource class for the texts of the application's dialogs.
    /// </summary>
    internal class DialogResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DialogResources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.UI.DialogResources", typeof(DialogResources).Assembly);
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

        internal static string AreaOfInterestFiles {
            get {
                return ResourceManager.GetString("AreaOfInterestFiles", resourceCulture);
            }
        }

        internal static string FriendlyDateFuture {
            get {
                return ResourceManager.GetString("FriendlyDateFuture", resourceCulture);
            }
        }

        internal static string FriendlyDateLastWeek {
            get {
                return ResourceManager.GetString("FriendlyDateLastWeek", resourceCulture);
            }
        }

        internal static string FriendlyDatePrevious {
            get {
                return ResourceManager.GetString("FriendlyDatePrevious", resourceCulture);
            }
        }

        internal static string FriendlyDateToday {
            get {
                return ResourceManager.GetString("FriendlyDateToday", resourceCulture);
            }
        }

        internal static string FriendlyDateTomorrow {
            get {
                return ResourceManager.GetString("FriendlyDateTomorrow", resourceCulture);
            }
        }

        internal static string FriendlyDateTwoWeeksAgo {
            get {
                return ResourceManager.GetString("FriendlyDateTwoWeeksAgo", resourceCulture);
            }
        }

        internal static string FriendlyDateYesterday {
            get {
                return ResourceManager.GetString("FriendlyDateYesterday", resourceCulture);
            }
        }

        internal static string SaveAreaOfInterestFile {
            get {
                return ResourceManager.GetString("SaveAreaOfInterestFile", resourceCulture);
            }
        }
    }
}
