// Stand-in for Brimeto TrimBim: GeometryDefinitionBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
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
    public class GeometryDefinitionBuilder
    {
        internal readonly List<IGeometryDefinition> Definitions = new List<IGeometryDefinition>();

        public GeometryDefinitionHandle Add(IGeometryDefinition definition)
        {
            Definitions.Add(definition);
            return new GeometryDefinitionHandle((uint)(Definitions.Count - 1));
        }
    }
}
