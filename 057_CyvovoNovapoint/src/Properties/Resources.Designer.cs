namespace Cyvovo.Novapoint.Properties {
    using System;
    
    
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Starting the configuration switcher: no language or configuration is set..
        /// </summary>
        public static string StartingConfigSwitcher {
            get {
                return ResourceManager.GetString("StartingConfigSwitcher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No language or configuration is set. Choose them in the configuration switcher, then start the program again..
        /// </summary>
        public static string SetConfigAndRestart {
            get {
                return ResourceManager.GetString("SetConfigAndRestart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quadri Viewer.
        /// </summary>
        public static string NovapointViewerTitle {
            get {
                return ResourceManager.GetString("NovapointViewerTitle", resourceCulture);
            }
        }
    }
}
