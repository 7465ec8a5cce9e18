/*
 * Why a property editor reloads; Unknown is the zero default.
 */
namespace Cyvovo.Beldalio.Core.UI.PropertyEditor
{
    public enum ReloadReason
    {
        Unknown = 0,
        ObjectRemoved = 1,
        ObjectAdded = 2,
        ObjectModified = 3,
        InternalChanged = 4,
    }
}
