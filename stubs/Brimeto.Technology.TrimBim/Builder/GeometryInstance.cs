// Stand-in for Brimeto TrimBim: GeometryInstance (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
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
    /// <summary>
    /// A geometry definition placed for an entity, with a material, on a layer.
    /// </summary>
    internal class GeometryInstance
    {
        public EntityHandle Entity;
        public AffineTransform3 Placement;
        public GeometryDefinitionHandle Definition;
        public SurfaceMaterialHandle Material;
        public LayerHandle Layer;
    }
}
