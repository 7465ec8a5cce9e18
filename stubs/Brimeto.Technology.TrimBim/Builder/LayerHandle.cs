// Stand-in for Brimeto TrimBim: LayerHandle (Brimeto.Technology.TrimBim.Builder), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Builder
{
    public class LayerHandle : ModelHandle
    {
        internal LayerHandle(uint index, string layerName)
            : base(index)
        {
            LayerName = layerName;
        }

        public string LayerName { get; private set; }
    }
}
