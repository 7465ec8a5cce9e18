// Stand-in for Brimeto TrimBim: GeometryDefinitionBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System.Collections.Generic;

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
