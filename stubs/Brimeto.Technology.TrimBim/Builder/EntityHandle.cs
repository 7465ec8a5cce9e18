// Stand-in for Brimeto TrimBim: EntityHandle (Brimeto.Technology.TrimBim.Builder), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Builder
{
    public class EntityHandle : ModelHandle
    {
        internal EntityHandle(uint index)
            : base(index)
        {
        }
    }
}
