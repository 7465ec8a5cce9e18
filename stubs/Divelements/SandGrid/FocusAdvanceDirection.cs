// Stands in for Divelements SandGrid: the direction focus moves in.
namespace Divelements.SandGrid
{
    /// <summary>Which way focus moves through the shown rows and group headings.</summary>
    public enum FocusAdvanceDirection { Next, Previous, Forward, Backward }
}
