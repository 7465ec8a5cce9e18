// Stand-in for Brimeto TrimBim: OwnerHistoryChangeAction (Brimeto.Technology.TrimBim), written from what our callers use.

namespace Brimeto.Technology.TrimBim
{
    public enum OwnerHistoryChangeAction
    {
        NOCHANGE,
        MODIFIED,
        ADDED,
        DELETED
    }
}
