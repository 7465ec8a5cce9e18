// Stands in for Divelements SandBar (TD.SandBar): the option values our tool bars and menus set.
namespace TD.SandBar
{
    /// <summary>How important an item is; the less important ones go into the overflow first.</summary>
    public enum ItemImportance { Lowest, Low, Normal, High, Highest }

    /// <summary>Whether a tool bar is docked in a container or floats in a window of its own.</summary>
    public enum ToolBarSituation { Docked, Floating }
}
