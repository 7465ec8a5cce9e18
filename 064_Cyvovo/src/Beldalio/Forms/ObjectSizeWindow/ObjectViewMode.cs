/*
 * Chooses whether the object list shows only modified objects or all of them.
 */
namespace Cyvovo.Beldalio.Forms.ObjectSizeWindow
{
    public enum ObjectViewMode
    {
        ShowModifiedOnly,
        ShowAll
    }
}
