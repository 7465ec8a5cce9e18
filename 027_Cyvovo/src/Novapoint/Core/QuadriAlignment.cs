#nullable disable annotations

using System.Collections.Generic;
using log4net;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// An alignment: a reference link together with the feature (its reference feature, the alignment's line) it was
    /// made from. A place along it is given by its station: its length along the link from the link's start.
    /// </summary>
    public class QuadriAlignment : QuadriBase
    {
        /// <summary>
        /// A stretch of an alignment between two stations (from the larger to the smaller one when it runs against the
        /// alignment).
        /// </summary>
        public struct StationInterval
        {
            public double fromStation;
            public double toStation;
        }

        /// <summary>
        /// The alignment of the reference link made from <paramref name="feature"/> (its top level one), or null when
        /// no link was made from it.
        /// </summary>
        public static QuadriAlignment Create(QuadriFeatureItem feature)
        {
            if (null == feature)
            {
                return null;
            }
            nvdb.NetElementData link = null;
            foreach (nvdb.NetElementData netElement in feature.Project.NativeData.NetElements.Values)
            {
                if (!netElement.IsNode && netElement.FeatureId == feature.FeatureId && (null == link || netElement.TopologyLevel < link.TopologyLevel))
                {
                    link = netElement;
                }
            }
            if (null == link)
            {
                return null;
            }
            return Create((QuadriRefLink)QuadriNetElementSet.Create(feature.Model, feature.Project, new[] { link }).GetItem(0));
        }

        /// <summary>
        /// The alignments of the features of <paramref name="features"/> that reference links were made from.
        /// </summary>
        public static List<QuadriAlignment> CreateAll(QuadriFeatureSet features)
        {
            List<QuadriAlignment> alignments = new List<QuadriAlignment>();
            if (null != features)
            {
                foreach (QuadriFeatureItem feature in features)
                {
                    QuadriAlignment alignment = Create(feature);
                    if (null != alignment)
                    {
                        alignments.Add(alignment);
                    }
                }
            }
            return alignments;
        }

        /// <summary>
        /// True when <paramref name="feature"/> is the line of a reference alignment: it holds a design curve, which a
        /// reference link is made along.
        /// </summary>
        public static bool IsReferenceAlignmentFeature(QuadriFeatureItem feature)
        {
            return null != feature && feature.SpatialAttributes.ContainsSpatialType(QuadriSpatialType.DESIGN_CURVE_2D | QuadriSpatialType.DESIGN_CURVE_3D);
        }

        /// <summary>
        /// Makes the reference link of <paramref name="feature"/> along its first curve (a link of the type registry's
        /// first reference link type), or, when one was made from it already, lays that link along the curve again;
        /// no task is made for it. Returns the alignment, or null when the feature has no curve.
        /// </summary>
        public static QuadriAlignment CreateNewOrUpdateRefLinkNoTask(QuadriFeatureItem feature)
        {
            double[][] points = null == feature ? null : QuadriNetElementSet.FirstCurve(feature);
            if (null == points)
            {
                return null;
            }
            QuadriAlignment alignment = Create(feature);
            if (null != alignment)
            {
                nvdb.NetElementData link = feature.Project.NativeData.NetElements[alignment.RefLink.NetElementId];
                link.Points = System.Array.ConvertAll(points, p => (double[])p.Clone());
                link.IsDirty = true;
                return alignment;
            }
            foreach (nvdb.NetElementTypeData netElementType in feature.Project.NativeData.TypeRegistry.NetElementTypes.Values)
            {
                if (!netElementType.IsNode)
                {
                    return Create((QuadriRefLink)feature.Project.GetEmptyNetElementSet().CreateFromFeature(feature, netElementType.Id, false, 0.0, 0.0));
                }
            }
            m_Log.WarnFormat("No reference link type in the type registry: no reference link made from '{0}'", feature);
            return null;
        }

        /// <summary>
        /// The station at the start of the alignment.
        /// </summary>
        public double StartStation
        {
            get
            {
                return ComputeStation(0.0);
            }
        }

        /// <summary>
        /// The station at the end of the alignment.
        /// </summary>
        public double EndStation
        {
            get
            {
                return ComputeStation(1.0);
            }
        }

        /// <summary>
        /// The station at the relative position <paramref name="relativePosition"/> (0 at the start of the reference
        /// link, 1 at its end).
        /// </summary>
        public double ComputeStation(double relativePosition)
        {
            EnsureNotDisposed();
            return relativePosition * m_RefLink.Length;
        }

        /// <summary>
        /// The relative position on the reference link (0 at its start, 1 at its end) of the station
        /// <paramref name="station"/>.
        /// </summary>
        public double ComputePosition(double station)
        {
            EnsureNotDisposed();
            double length = m_RefLink.Length;
            return 0.0 == length ? 0.0 : station / length;
        }

        /// <summary>
        /// The stations of the ends of <paramref name="refLinkSection"/> (a section of the alignment's reference link),
        /// from its start to its end.
        /// </summary>
        public StationInterval ConvertReflinkSectionToStationInterval(QuadriLocationRefLinkSection refLinkSection)
        {
            StationInterval interval = new StationInterval();
            interval.fromStation = ComputeStation(refLinkSection.StartPosition);
            interval.toStation = ComputeStation(refLinkSection.EndPosition);
            return interval;
        }

        /// <summary>
        /// The section of the alignment's reference link between the stations of <paramref name="interval"/>, running
        /// along the link when the interval does, else against it.
        /// </summary>
        public QuadriLocationRefLinkSection ConvertStationIntervalToReflinkSection(StationInterval interval)
        {
            QuadriLocationRefLinkSection section = new QuadriLocationRefLinkSection();
            section.NetElementId = m_RefLink.NetElementId;
            section.NetElementLength = m_RefLink.Length;
            double start = ComputePosition(interval.fromStation);
            double end = ComputePosition(interval.toStation);
            section.StartPosition = System.Math.Min(start, end);
            section.EndPosition = System.Math.Max(start, end);
            section.Direction = end < start ? QuadriDirection.Backward : QuadriDirection.Forward;
            return section;
        }

        /// <summary>
        /// The alignment of <paramref name="refLink"/>, or null when the link was made from no feature.
        /// </summary>
        public static QuadriAlignment Create(QuadriRefLink refLink)
        {
            if (null == refLink || !refLink.IsAlive)
            {
                return null;
            }
            int featureId = refLink.ReferenceFeatureId;
            if (0 == featureId)
            {
                return null;
            }
            return new QuadriAlignment(refLink, featureId);
        }

        /// <summary>
        /// The reference link of the alignment.
        /// </summary>
        public QuadriRefLink RefLink
        {
            get
            {
                EnsureNotDisposed();
                return m_RefLink;
            }
        }

        /// <summary>
        /// The feature the alignment's reference link was made from (it may have been deleted since).
        /// </summary>
        public QuadriFeatureItem ReferenceFeature
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_ReferenceFeature)
                {
                    m_ReferenceFeature = new QuadriFeatureItem(Model, Project, m_ReferenceFeatureId, !Project.NativeData.Features.ContainsKey(m_ReferenceFeatureId));
                }
                return m_ReferenceFeature;
            }
        }

        private QuadriAlignment(QuadriRefLink refLink, int referenceFeatureId)
            : base(refLink.Model, refLink.Project)
        {
            m_RefLink = refLink;
            m_ReferenceFeatureId = referenceFeatureId;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != m_ReferenceFeature)
            {
                m_ReferenceFeature.Dispose();
                m_ReferenceFeature = null;
            }
            base.Dispose(disposing);
        }

        private static ILog m_Log = LogManager.GetLogger(typeof(QuadriAlignment));
        private readonly QuadriRefLink m_RefLink;
        private readonly int m_ReferenceFeatureId;
        private QuadriFeatureItem m_ReferenceFeature;
    }
}
