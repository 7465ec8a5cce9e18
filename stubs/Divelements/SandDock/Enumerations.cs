// Stands in for Divelements SandDock (TD.SandDock): the option values our window driver sets and reads.
namespace TD.SandDock
{
    /// <summary>A side of a container, where a window docks or a tab group splits to.</summary>
    public enum DockSide { None, Left, Right, Top, Bottom }

    /// <summary>Where a dock control is now.</summary>
    public enum DockSituation { None, Docked, Document, Floating }

    /// <summary>What closing a dock control does.</summary>
    public enum DockControlCloseAction { HideOnly, Dispose }

    /// <summary>Where a window opens when it is docked again.</summary>
    public enum WindowOpenMethod { OnActiveControl, OnLastPosition }

    /// <summary>What the document tabs do when there are more than fit.</summary>
    public enum DocumentOverflowMode { None, Scroll, Menu }

    /// <summary>How windows are dragged and docked.</summary>
    public enum DockingManager { Standard, Whidbey }
}
