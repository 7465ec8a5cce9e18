// Stand-in for Brimeto TrimBim: LayerBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System.Collections.Generic;

namespace Brimeto.Technology.TrimBim.Builder
{
    public class LayerBuilder
    {
        internal readonly List<string> Layers = new List<string>();

        public LayerHandle Add(string layerName)
        {
            Layers.Add(layerName);
            return new LayerHandle((uint)(Layers.Count - 1), layerName);
        }
    }
}
