/*
 * Lists menu group kinds, with Undefined first so that it is the default (0) value.
 */
namespace Cyvovo.Core.UI
{
    public enum MenuGroupType
    {
        Undefined,
        Views,
        Windows,
        Toolbars,
        RecentlyUsedFiles
    }
}
