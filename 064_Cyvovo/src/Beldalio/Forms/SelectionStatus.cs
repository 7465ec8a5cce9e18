/*
 * Bulk selection actions: select every item, clear all, or invert.
 */
namespace Cyvovo.Beldalio.Forms
{
    internal enum SelectionStatus
    {
        SelectAll,
        UnSelectAll,
        Invert
    }
}
