using System;
using System.Collections.Generic;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A surface boundary in model space: the outer ring (the points of this list) and the
    /// rings of its holes.
    /// </summary>
    [Serializable]
    public class Polygon3D : LineString3D
    {
        public Polygon3D()
        {
        }

        /// <summary>The rings of the holes, in the order they were appended.</summary>
        public List<LineString3D> HoleBoundaries { get; } = new List<LineString3D>();

        /// <summary>Adds the ring of a hole.</summary>
        public void AppendHoleBoundary(LineString3D hole)
        {
            HoleBoundaries.Add(hole);
        }
    }
}
