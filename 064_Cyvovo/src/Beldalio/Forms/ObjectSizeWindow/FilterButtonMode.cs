/*
 * The two states a filter button can show: apply or clear.
 */
namespace Cyvovo.Beldalio.Forms.ObjectSizeWindow
{
    public enum FilterButtonMode
    {
        Apply,
        Clear
    }
}
