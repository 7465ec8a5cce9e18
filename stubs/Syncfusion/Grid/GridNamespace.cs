// Stand-in for the Syncfusion Windows Forms grid: GridNamespace (Syncfusion.Grid), written from what our callers use.

namespace Syncfusion.Grid
{
    /// <summary>
    /// Our files import this namespace but use none of its types; this keeps the namespace in place.
    /// </summary>
    internal static class GridNamespace
    {
    }
}
