// Stand-in for Brimeto TrimBim: PropertySetHandle (Brimeto.Technology.TrimBim.Builder), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Builder
{
    public class PropertySetHandle : ModelHandle
    {
        internal PropertySetHandle(uint index)
            : base(index)
        {
        }
    }
}
