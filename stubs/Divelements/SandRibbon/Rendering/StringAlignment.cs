// Stands in for Divelements SandRibbon: the alignment of drawn text.
namespace Divelements.SandRibbon.Rendering
{
    /// <summary>Where text sits along a line.</summary>
    public enum StringAlignment { Near, Center, Far }
}
