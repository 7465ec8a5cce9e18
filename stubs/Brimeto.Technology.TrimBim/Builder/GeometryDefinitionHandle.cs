// Stand-in for Brimeto TrimBim: GeometryDefinitionHandle (Brimeto.Technology.TrimBim.Builder), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Builder
{
    public class GeometryDefinitionHandle : ModelHandle
    {
        internal GeometryDefinitionHandle(uint index)
            : base(index)
        {
        }
    }
}
