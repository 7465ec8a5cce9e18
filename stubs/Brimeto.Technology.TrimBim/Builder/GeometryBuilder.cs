// Stand-in for Brimeto TrimBim: GeometryBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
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
    /// The geometry of a model: layers, materials and textures, geometry definitions and their instances.
    /// </summary>
    public class GeometryBuilder
    {
        internal GeometryBuilder()
        {
            LayerBuilder = new LayerBuilder();
            SurfaceMaterialBuilder = new SurfaceMaterialBuilder();
            GeometryDefinitionBuilder = new GeometryDefinitionBuilder();
            GeometryInstanceBuilder = new GeometryInstanceBuilder();
        }

        public LayerBuilder LayerBuilder { get; private set; }

        public SurfaceMaterialBuilder SurfaceMaterialBuilder { get; private set; }

        public GeometryDefinitionBuilder GeometryDefinitionBuilder { get; private set; }

        public GeometryInstanceBuilder GeometryInstanceBuilder { get; private set; }
    }
}
