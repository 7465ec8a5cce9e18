/*
 * Callback signature carrying an UpdateUIFlag that says what to refresh.
 */
namespace Cyvovo.Beldalio.Core.UI.SegmentEditor
{
    public delegate void NeedUpdateStatusHandler(UpdateUIFlag flags);
}
