using System.Collections.Generic;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The arcs of an arc curve (or of a set of arcs following each other), in order along the curve.
    /// </summary>
    public class QuadriArcSet
    {
        private readonly List<Arc2D> m_Arcs;

        internal QuadriArcSet(IEnumerable<Arc2D> arcs)
        {
            m_Arcs = new List<Arc2D>(arcs);
        }

        /// <summary>
        /// The number of arcs in the set.
        /// </summary>
        public int Count
        {
            get { return m_Arcs.Count; }
        }

        /// <summary>
        /// The arc at <paramref name="index"/> along the curve.
        /// </summary>
        public Arc2D GetArcAt(int index)
        {
            return m_Arcs[index];
        }
    }
}
