// Stands in for Divelements SandRibbon: the texts the ribbon shows in its own menus and tooltips.
namespace Divelements.SandRibbon
{
    /// <summary>The ribbon's own texts, set by the program in its language.</summary>
    public static class SandRibbonLanguage
    {
        /// <summary>
        /// Apart from F1Directive, which SuperToolTip.ToString appends, these texts are only stored
        /// here and no ribbon menu or tooltip in this stub reads them, unlike SandRibbon, whose own
        /// menus and tooltips show them.
        /// </summary>
        public static string ToolTipMoreControls { get; set; } = "More controls";
        public static string MenuRestoreText { get; set; } = "&Restore";
        public static string MenuMoveText { get; set; } = "&Move";
        public static string MenuSizeText { get; set; } = "&Size";
        public static string MenuMinimizeText { get; set; } = "Mi&nimize";
        public static string MenuMaximizeText { get; set; } = "Ma&ximize";
        public static string MenuCloseText { get; set; } = "&Close";
        public static string MenuAddToQuickAccessToolBar { get; set; } = "Add to Quick Access Toolbar";
        public static string MenuRemoveFromQuickAccessToolBar { get; set; } = "Remove from Quick Access Toolbar";
        public static string ToolTipCustomizeQuickAccessToolBar { get; set; } = "Customize Quick Access Toolbar";
        public static string MenuShowToolBarBelowLong { get; set; } = "Show Quick Access Toolbar below the Ribbon";
        public static string MenuShowToolBarAboveLong { get; set; } = "Show Quick Access Toolbar above the Ribbon";
        public static string MenuShowToolBarBelowShort { get; set; } = "Show below the Ribbon";
        public static string MenuShowToolBarAboveShort { get; set; } = "Show above the Ribbon";
        public static string MenuMoreCommands { get; set; } = "More Commands...";
        public static string MenuCustomizeQat { get; set; } = "Customize Quick Access Toolbar";
        public static string MenuMinimizeRibbon { get; set; } = "Minimize the Ribbon";
        public static string MaximizeWindowText { get; set; } = "Maximize";
        public static string MinimizeWindowText { get; set; } = "Minimize";
        public static string RestoreWindowText { get; set; } = "Restore Down";
        public static string CloseWindowText { get; set; } = "Close";
        public static string F1Directive { get; set; } = "Press F1 for more help.";
    }
}
