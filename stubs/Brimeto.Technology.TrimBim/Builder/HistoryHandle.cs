// Stand-in for Brimeto TrimBim: HistoryHandle (Brimeto.Technology.TrimBim.Builder), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Builder
{
    public class HistoryHandle : ModelHandle
    {
        internal HistoryHandle(uint index)
            : base(index)
        {
        }
    }
}
