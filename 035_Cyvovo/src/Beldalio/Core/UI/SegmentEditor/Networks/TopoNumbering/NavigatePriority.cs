/*
 * Two choices, main branch or sub branch; MainBranch is the zero default.
 */
namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
    public enum NavigatePriority
    {
        MainBranch = 0,
        SubBranch = 1,
    }
}
