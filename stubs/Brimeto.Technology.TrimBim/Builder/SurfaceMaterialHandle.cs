// Stand-in for Brimeto TrimBim: SurfaceMaterialHandle (Brimeto.Technology.TrimBim.Builder), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Builder
{
    public class SurfaceMaterialHandle : ModelHandle
    {
        internal SurfaceMaterialHandle(uint index)
            : base(index)
        {
        }
    }
}
