namespace Cyvovo.Core.UI.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DefaultResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DefaultResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Core.UI.Resources.DefaultResources", typeof(DefaultResources).Assembly);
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

        
        internal static System.Drawing.Bitmap AutoCad_2012_16 {
            get {
                object obj = ResourceManager.GetObject("AutoCad_2012_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AutoCad_2012bw_16 {
            get {
                object obj = ResourceManager.GetObject("AutoCad_2012bw_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AutoCad_2012yellow_16 {
            get {
                object obj = ResourceManager.GetObject("AutoCad_2012yellow_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ClippingWidgetImage {
            get {
                object obj = ResourceManager.GetObject("ClippingWidgetImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon DefaultImageLarge {
            get {
                object obj = ResourceManager.GetObject("DefaultImageLarge", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DefaultImageSmall {
            get {
                object obj = ResourceManager.GetObject("DefaultImageSmall", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (no text).
        /// </summary>
        internal static string DefaultText {
            get {
                return ResourceManager.GetString("DefaultText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (no tool tip).
        /// </summary>
        internal static string DefaultTooltip {
            get {
                return ResourceManager.GetString("DefaultTooltip", resourceCulture);
            }
        }
        
        internal static byte[] ExplorerFeatureInstance_svg {
            get {
                object obj = ResourceManager.GetObject("ExplorerFeatureInstance_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ExplorerNetworkElement_svg {
            get {
                object obj = ResourceManager.GetObject("ExplorerNetworkElement_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ExplorerTaskProcess_svg {
            get {
                object obj = ResourceManager.GetObject("ExplorerTaskProcess_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FlyImage {
            get {
                object obj = ResourceManager.GetObject("FlyImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Helicopterimage {
            get {
                object obj = ResourceManager.GetObject("Helicopterimage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OrbitImage {
            get {
                object obj = ResourceManager.GetObject("OrbitImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PanImage {
            get {
                object obj = ResourceManager.GetObject("PanImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SeparatorImage {
            get {
                object obj = ResourceManager.GetObject("SeparatorImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static byte[] StatusBarCoordinates_svg {
            get {
                object obj = ResourceManager.GetObject("StatusBarCoordinates_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] StatusBarPresentationRule_svg {
            get {
                object obj = ResourceManager.GetObject("StatusBarPresentationRule_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] StatusBarScale_svg {
            get {
                object obj = ResourceManager.GetObject("StatusBarScale_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] TaskCancel_inactive_svg {
            get {
                object obj = ResourceManager.GetObject("TaskCancel_inactive_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] TaskCancel_svg {
            get {
                object obj = ResourceManager.GetObject("TaskCancel_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] TaskFinish_inactive_svg {
            get {
                object obj = ResourceManager.GetObject("TaskFinish_inactive_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] TaskFinish_svg {
            get {
                object obj = ResourceManager.GetObject("TaskFinish_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
