// Stand-in for Brimeto TrimBim: ProductHandle (Brimeto.Technology.TrimBim.Builder), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Builder
{
    public class ProductHandle : ModelHandle
    {
        internal ProductHandle(uint index)
            : base(index)
        {
        }
    }
}
