/*
 * UpdateAll equals 3, the bitwise union of UpdateStatus (1) and UpdateUI (2).
 */
namespace Cyvovo.Beldalio.Core.UI.SegmentEditor
{
    public enum UpdateUIFlag
    {
        UpdateStatus = 1,
        UpdateUI = 2,
        UpdateAll = 3,
    }
}
