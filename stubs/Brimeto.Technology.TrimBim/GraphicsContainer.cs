// Stand-in for Brimeto TrimBim: GraphicsContainer (Brimeto.Technology.TrimBim), written from what our callers use.
using System.Collections.Generic;
using System.Linq;
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// Line work: straight segments and arcs.
    /// </summary>
    public class GraphicsContainer : IGeometryDefinition
    {
        public GraphicsContainer(List<Segment3> segments, List<Arc3> arcs)
        {
            Segments = segments;
            Arcs = arcs;
        }

        public IList<Segment3> Segments { get; private set; }

        public IList<Arc3> Arcs { get; private set; }

        public string ToText()
        {
            return "lines segments=" + Segments.Count + " " + string.Join(" ", Segments.Select(s => s.ToString()))
                + " arcs=" + Arcs.Count + " " + string.Join(" ", Arcs.Select(a => a.ToString()));
        }
    }
}
