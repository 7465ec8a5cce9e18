// Stands in for Divelements SandRibbon: what the user may customize.
namespace Divelements.SandRibbon
{
    /// <summary>What the user may customize on the ribbon.</summary>
    public enum RibbonCustomizationType { None, QuickAccessToolBar }
}
