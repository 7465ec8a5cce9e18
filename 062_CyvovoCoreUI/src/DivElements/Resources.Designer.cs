namespace Cyvovo.Core.UI.DivElements {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Core.UI.DivElements.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to AutoCAD is running..
        /// </summary>
        internal static string AutoCad_Started_Statusbar_Text {
            get {
                return ResourceManager.GetString("AutoCad_Started_Statusbar_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AutoCAD.
        /// </summary>
        internal static string AutoCad_Started_Statusbar_TooltipTitle {
            get {
                return ResourceManager.GetString("AutoCad_Started_Statusbar_TooltipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start AutoCAD with the program.
        /// </summary>
        internal static string Autostart_AutoCad_with_Novapoint_MenuItem {
            get {
                return ResourceManager.GetString("Autostart_AutoCad_with_Novapoint_MenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The binder cannot be opened while a task is running..
        /// </summary>
        internal static string CloseTaskMessageText1 {
            get {
                return ResourceManager.GetString("CloseTaskMessageText1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finish or cancel the task first..
        /// </summary>
        internal static string CloseTaskMessageText2 {
            get {
                return ResourceManager.GetString("CloseTaskMessageText2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto Hide.
        /// </summary>
        internal static string ContextMenus_Auto_Hide {
            get {
                return ResourceManager.GetString("ContextMenus_Auto_Hide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string ContextMenus_Close {
            get {
                return ResourceManager.GetString("ContextMenus_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close All But This.
        /// </summary>
        internal static string ContextMenus_CloseAllButThis_Windows {
            get {
                return ResourceManager.GetString("ContextMenus_CloseAllButThis_Windows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close All Windows.
        /// </summary>
        internal static string ContextMenus_CloseAll_Windows {
            get {
                return ResourceManager.GetString("ContextMenus_CloseAll_Windows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dock.
        /// </summary>
        internal static string ContextMenus_Dock {
            get {
                return ResourceManager.GetString("ContextMenus_Dock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Horizontal Tab Group.
        /// </summary>
        internal static string ContextMenus_New_Hori_zontal_Tab_Group {
            get {
                return ResourceManager.GetString("ContextMenus_New_Hori_zontal_Tab_Group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Vertical Tab Group.
        /// </summary>
        internal static string ContextMenus_New__Vertical_Tab_Group {
            get {
                return ResourceManager.GetString("ContextMenus_New__Vertical_Tab_Group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The active model has {0} tasks.
        /// </summary>
        internal static string DivElementsStatusbarDriver_ActiveQuadriModelHas {
            get {
                return ResourceManager.GetString("DivElementsStatusbarDriver_ActiveQuadriModelHas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For help, press here.
        /// </summary>
        internal static string ForHelpPressHere {
            get {
                return ResourceManager.GetString("ForHelpPressHere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Float.
        /// </summary>
        internal static string InitContextMenus_Float {
            get {
                return ResourceManager.GetString("InitContextMenus_Float", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove from Quick Access Toolbar.
        /// </summary>
        internal static string MenuRemoveFromQuickAccessToolBar {
            get {
                return ResourceManager.GetString("MenuRemoveFromQuickAccessToolBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not signed in.
        /// </summary>
        internal static string NotLoggedIn {
            get {
                return ResourceManager.GetString("NotLoggedIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline mode.
        /// </summary>
        internal static string OfflineMode {
            get {
                return ResourceManager.GetString("OfflineMode", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap QuadriLogoText_20 {
            get {
                object obj = ResourceManager.GetObject("QuadriLogoText_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The recently used binder could not be read..
        /// </summary>
        internal static string RecentBinderCorruptedMessage {
            get {
                return ResourceManager.GetString("RecentBinderCorruptedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recent binders.
        /// </summary>
        internal static string RecentBindersBackstageTitle {
            get {
                return ResourceManager.GetString("RecentBindersBackstageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string SandRibbonCloseWindowText {
            get {
                return ResourceManager.GetString("SandRibbonCloseWindowText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Press F1 for more help..
        /// </summary>
        internal static string SandRibbonF1Directive {
            get {
                return ResourceManager.GetString("SandRibbonF1Directive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximize.
        /// </summary>
        internal static string SandRibbonMaximizeWindowText {
            get {
                return ResourceManager.GetString("SandRibbonMaximizeWindowText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add to Quick Access Toolbar.
        /// </summary>
        internal static string SandRibbonMenuAddToQuickAccessToolBar {
            get {
                return ResourceManager.GetString("SandRibbonMenuAddToQuickAccessToolBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string SandRibbonMenuCloseText {
            get {
                return ResourceManager.GetString("SandRibbonMenuCloseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customize Quick Access Toolbar.
        /// </summary>
        internal static string SandRibbonMenuCustomizeQat {
            get {
                return ResourceManager.GetString("SandRibbonMenuCustomizeQat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximize.
        /// </summary>
        internal static string SandRibbonMenuMaximizeText {
            get {
                return ResourceManager.GetString("SandRibbonMenuMaximizeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimize the Ribbon.
        /// </summary>
        internal static string SandRibbonMenuMinimizeRibbon {
            get {
                return ResourceManager.GetString("SandRibbonMenuMinimizeRibbon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimize.
        /// </summary>
        internal static string SandRibbonMenuMinimizeText {
            get {
                return ResourceManager.GetString("SandRibbonMenuMinimizeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More Commands....
        /// </summary>
        internal static string SandRibbonMenuMoreCommands {
            get {
                return ResourceManager.GetString("SandRibbonMenuMoreCommands", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move.
        /// </summary>
        internal static string SandRibbonMenuMoveText {
            get {
                return ResourceManager.GetString("SandRibbonMenuMoveText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        internal static string SandRibbonMenuRestoreText {
            get {
                return ResourceManager.GetString("SandRibbonMenuRestoreText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Quick Access Toolbar above the Ribbon.
        /// </summary>
        internal static string SandRibbonMenuShowToolBarAboveLong {
            get {
                return ResourceManager.GetString("SandRibbonMenuShowToolBarAboveLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show above the Ribbon.
        /// </summary>
        internal static string SandRibbonMenuShowToolBarAboveShort {
            get {
                return ResourceManager.GetString("SandRibbonMenuShowToolBarAboveShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Quick Access Toolbar below the Ribbon.
        /// </summary>
        internal static string SandRibbonMenuShowToolBarBelowLong {
            get {
                return ResourceManager.GetString("SandRibbonMenuShowToolBarBelowLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show below the Ribbon.
        /// </summary>
        internal static string SandRibbonMenuShowToolBarBelowShort {
            get {
                return ResourceManager.GetString("SandRibbonMenuShowToolBarBelowShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        internal static string SandRibbonMenuSizeText {
            get {
                return ResourceManager.GetString("SandRibbonMenuSizeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimize.
        /// </summary>
        internal static string SandRibbonMinimizeWindowText {
            get {
                return ResourceManager.GetString("SandRibbonMinimizeWindowText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        internal static string SandRibbonRestoreWindowText {
            get {
                return ResourceManager.GetString("SandRibbonRestoreWindowText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More controls.
        /// </summary>
        internal static string SandRibbonToolTipMoreControls {
            get {
                return ResourceManager.GetString("SandRibbonToolTipMoreControls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign in.
        /// </summary>
        internal static string SignIn {
            get {
                return ResourceManager.GetString("SignIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start AutoCAD.
        /// </summary>
        internal static string Start_AutoCad_MenuItem {
            get {
                return ResourceManager.GetString("Start_AutoCad_MenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The connection to AutoCAD was lost..
        /// </summary>
        internal static string Statusbar_AutoCad_Lost {
            get {
                return ResourceManager.GetString("Statusbar_AutoCad_Lost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AutoCAD is not started..
        /// </summary>
        internal static string Statusbar_AutoCad_Not_started {
            get {
                return ResourceManager.GetString("Statusbar_AutoCad_Not_started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AutoCAD is started..
        /// </summary>
        internal static string Statusbar_AutoCad_Started {
            get {
                return ResourceManager.GetString("Statusbar_AutoCad_Started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AutoCAD is starting....
        /// </summary>
        internal static string Statusbar_AutoCad_Starting {
            get {
                return ResourceManager.GetString("Statusbar_AutoCad_Starting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AutoCAD is not installed..
        /// </summary>
        internal static string Statusbar_AutoCad_not_installed {
            get {
                return ResourceManager.GetString("Statusbar_AutoCad_not_installed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customize Quick Access Toolbar.
        /// </summary>
        internal static string TooltipCustomizeQuickAccessToolbar {
            get {
                return ResourceManager.GetString("TooltipCustomizeQuickAccessToolbar", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap main_black_16 {
            get {
                object obj = ResourceManager.GetObject("main_black_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap question_16 {
            get {
                object obj = ResourceManager.GetObject("question_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap transparent_icon_1x16 {
            get {
                object obj = ResourceManager.GetObject("transparent_icon_1x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
