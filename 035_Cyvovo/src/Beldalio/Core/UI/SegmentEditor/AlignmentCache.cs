/*
 * Converts between a position along a reference link and a station, using the link's alignment
 * when one exists and otherwise scaling linearly by the link's length. AlignmentCache keeps one
 * wrapper per reference link until Clear is called. The static GetAlignment uses a cache only when
 * one is passed; without one it builds a new wrapper on every call.
 */
using System.Collections.Generic;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor
{
    public class AlignmentWraper
    {
        public AlignmentWraper(QuadriAlignment alignment, QuadriRefLink refLink)
        {
            m_alignment = alignment;
            m_refLink = refLink;
        }

        /// <summary>
        /// With no alignment, the position is scaled by the link length: on a link of length 200,
        /// position 0.25 gives station 50.
        /// </summary>
        public double ComputeStation(double position)
        {
            if (m_alignment == null)
                return position * m_refLink.Length;
            return m_alignment.ComputeStation(position);
        }

        /// <summary>
        /// The inverse of ComputeStation: on a link of length 200, station 50 gives position 0.25.
        /// </summary>
        public double ComputePosition(double station)
        {
            if (m_alignment == null)
                return station / m_refLink.Length;
            return m_alignment.ComputePosition(station);
        }

        public QuadriRefLink RefLink { get { return m_refLink; } }

        QuadriAlignment m_alignment;
        QuadriRefLink m_refLink;
    }

    public class AlignmentCache
    {
        public AlignmentCache() { }

        /// <summary>
        /// Creates the wrapper on the first lookup of a link and returns that same instance on
        /// later lookups of an equal link.
        /// </summary>
        protected AlignmentWraper GetAlignment(QuadriRefLink refLink)
        {
            AlignmentWraper alignmentWraper = null;
            if (!m_cache.TryGetValue(refLink, out alignmentWraper))
            {
                alignmentWraper = new AlignmentWraper(QuadriAlignment.Create(refLink), refLink);
                m_cache.Add(refLink, alignmentWraper);
            }
            return alignmentWraper;
        }

        public void Clear()
        {
            m_cache.Clear();
        }

        public static AlignmentWraper GetAlignment(QuadriRefLink refLink, AlignmentCache cache = null)
        {
            if (cache != null)
                return cache.GetAlignment(refLink);
            return new AlignmentWraper(QuadriAlignment.Create(refLink), refLink);
        }

        Dictionary<QuadriRefLink, AlignmentWraper> m_cache = new Dictionary<QuadriRefLink, AlignmentWraper>();
    }
}
