// Stands in for Divelements SandGrid: the grid control our forms place.
namespace Divelements.SandGrid
{
    /// <summary>The grid control as placed on forms.</summary>
    public class SandGrid : SandGridBase
    {
    }
}
