// Stand-in for the Syncfusion Windows Forms grid: GroupingNamespace (Syncfusion.Windows.Forms.Grid.Grouping), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid.Grouping
{
    /// <summary>
    /// Our files import this namespace but use none of its types; this keeps the namespace in place.
    /// </summary>
    internal static class GroupingNamespace
    {
    }
}
