// Stand-in for Brimeto TrimBim: LayerBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Tekla.Common.Geometry;
using Brimeto.Technology.TrimBim;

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
