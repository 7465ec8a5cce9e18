// Stand-in for Brimeto TrimBim: OwnerHistoryState (Brimeto.Technology.TrimBim), written from what our callers use.

namespace Brimeto.Technology.TrimBim
{
    public enum OwnerHistoryState
    {
        READWRITE,
        READONLY,
        LOCKED
    }
}
