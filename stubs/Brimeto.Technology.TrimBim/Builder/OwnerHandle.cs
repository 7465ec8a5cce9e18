// Stand-in for Brimeto TrimBim: OwnerHandle (Brimeto.Technology.TrimBim.Builder), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Builder
{
    public class OwnerHandle : ModelHandle
    {
        internal OwnerHandle(uint index)
            : base(index)
        {
        }
    }
}
