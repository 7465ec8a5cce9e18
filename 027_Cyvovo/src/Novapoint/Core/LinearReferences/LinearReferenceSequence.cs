using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// A stretch (or point) of one line of the reference system: the reference feature, the metres from the start
    /// of the line it runs between, and the stretches of reference links it covers.
    /// </summary>
    public class LinearReferenceSequence
    {
        private readonly List<LinkExtent> m_linkExtents = new List<LinkExtent>();

        public LinearReferenceSequence(QuadriFeatureItem reference, double fromOffset, double toOffset)
        {
            Reference = reference;
            FromOffset = fromOffset;
            ToOffset = toOffset;
        }

        public QuadriFeatureItem Reference { get; private set; }

        public double FromOffset { get; private set; }

        public double ToOffset { get; private set; }

        public List<LinkExtent> LinkExtents
        {
            get { return m_linkExtents; }
        }

        /// <summary>
        /// True when the sequence covers no stretch of any reference link.
        /// </summary>
        public bool IsEmpty
        {
            get { return m_linkExtents.Count == 0; }
        }

        /// <summary>
        /// True for a point of the line.
        /// </summary>
        public bool IsPointReference
        {
            get { return FromOffset == ToOffset; }
        }
    }
}
