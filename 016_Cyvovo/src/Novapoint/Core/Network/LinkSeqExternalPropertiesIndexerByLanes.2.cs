using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Novapoint.Core.Network
{
    /// <summary>
    /// The rest of LinkSeqExternalPropertiesIndexerByLanes: the index behind m_impl. It holds the ref links of a link
    /// sequence in the order they were added (their lengths laid end to end make the sequence's chainage), the
    /// external feature types and the shown features; a shown feature's external features are those of an external
    /// type that lie on an indexed ref link over a stretch the shown feature also covers, on a lane they share, and,
    /// with an extent set, at that extent of the sequence.
    /// </summary>
    public partial class LinkSeqExternalPropertiesIndexerByLanes
    {
        /// <summary>
        /// The index m_impl points at.
        /// </summary>
        private sealed class Index
        {
            public readonly List<nvdb.NetElementData> RefLinks = new List<nvdb.NetElementData>();
            public readonly HashSet<int> ExternalFTypeIds = new HashSet<int>();
            public Dictionary<int, List<int>> FeatureIdsOfType = new Dictionary<int, List<int>>();
            public unsafe void* Profile;
        }

        /// <summary>
        /// The stretch of the sequence's chainage the index is limited to; -1 to -1 for none.
        /// </summary>
        private sealed class Profile
        {
            public double Start = -1;
            public double End = -1;
        }

        /// <summary>
        /// An empty index, not limited to an extent.
        /// </summary>
        public unsafe LinkSeqExternalPropertiesIndexerByLanes()
        {
            Index index = new Index();
            index.Profile = nvdb.NativeStore.Allocate<int>(new Profile());
            m_impl = nvdb.NativeStore.Allocate<int>(index);
        }

        /// <summary>The ids of the shown features, by their feature type id.</summary>
        public virtual unsafe void SetFeatureTypeIds(Dictionary<int, List<int>> featureIdsOfType)
        {
            nvdb.NativeStore.Get<Index>(m_impl).FeatureIdsOfType = featureIdsOfType ?? new Dictionary<int, List<int>>();
        }

        /// <summary>The feature types whose features lend their properties; these replace the ones set before.</summary>
        public virtual unsafe void SetExternalFTypeIds(IEnumerable<int> fTypeIds)
        {
            nvdb.NativeStore.Get<Index>(m_impl).ExternalFTypeIds.Clear();
            foreach (int fTypeId in fTypeIds)
                AddExternalFTypeId(fTypeId);
        }

        /// <summary>
        /// The features of the external types that lend <paramref name="feature"/> their properties, or null when the
        /// feature is not one of the shown ones or none does.
        /// </summary>
        public virtual unsafe QuadriFeatureSet GetExternalFeatureProp(QuadriFeatureItem feature)
        {
            Index index = nvdb.NativeStore.Get<Index>(m_impl);
            List<int> shown;
            if (!index.FeatureIdsOfType.TryGetValue(feature.FeatureType.FeatureTypeId, out shown) || !shown.Contains(feature.FeatureId))
                return null;
            nvdb.ProjectData project = feature.Project.NativeData;
            List<nvdb.LocationalAttributeData> own = Extents(project.Features[feature.FeatureId].LocationalAttributes, index);
            List<nvdb.FeatureData> found = project.Features.Values
                .Where(other => other.Id != feature.FeatureId && index.ExternalFTypeIds.Contains(other.FeatureTypeId)
                    && Extents(other.LocationalAttributes, index).Any(extent => own.Any(ownExtent => Overlaps(extent, ownExtent))))
                .ToList();
            return 0 == found.Count ? null : QuadriFeatureSet.Create(feature.Model, feature.Project, found);
        }

        /// <summary>
        /// The point and line extents among <paramref name="extents"/> (list extents opened) that lie on an indexed
        /// ref link and, with an extent of the sequence set, reach it.
        /// </summary>
        private static unsafe List<nvdb.LocationalAttributeData> Extents(IEnumerable<nvdb.LocationalAttributeData> extents, Index index)
        {
            Profile profile = nvdb.NativeStore.Get<Profile>(index.Profile);
            List<nvdb.LocationalAttributeData> result = new List<nvdb.LocationalAttributeData>();
            foreach (nvdb.LocationalAttributeData extent in extents)
            {
                if (nvdb.ExtentType.List == extent.ExtentType)
                {
                    result.AddRange(Extents(extent.Items, index));
                    continue;
                }
                if (nvdb.ExtentType.Line != extent.ExtentType && nvdb.ExtentType.Point != extent.ExtentType)
                    continue;
                double chainage = 0.0;
                foreach (nvdb.NetElementData refLink in index.RefLinks)
                {
                    double length = Length(refLink);
                    if (refLink.Id == extent.NetElementId)
                    {
                        double start = chainage + System.Math.Min(extent.Start, extent.End) * length;
                        double end = chainage + System.Math.Max(extent.Start, extent.End) * length;
                        if (profile.Start < 0 || (start <= profile.End && end >= profile.Start))
                        {
                            result.Add(extent);
                            break;
                        }
                    }
                    chainage += length;
                }
            }
            return result;
        }

        /// <summary>
        /// True when both extents lie on one ref link over a common stretch, on a lane they share (an extent naming no
        /// lane lies on all of them).
        /// </summary>
        private static bool Overlaps(nvdb.LocationalAttributeData extent, nvdb.LocationalAttributeData other)
        {
            if (extent.NetElementId != other.NetElementId
                || System.Math.Min(extent.Start, extent.End) > System.Math.Max(other.Start, other.End)
                || System.Math.Max(extent.Start, extent.End) < System.Math.Min(other.Start, other.End))
                return false;
            List<string> lanes = Lanes(extent), otherLanes = Lanes(other);
            return 0 == lanes.Count || 0 == otherLanes.Count || lanes.Intersect(otherLanes).Any();
        }

        private static List<string> Lanes(nvdb.LocationalAttributeData extent)
        {
            List<string> lanes = extent.Lanes.Where(lane => !string.IsNullOrEmpty(lane)).ToList();
            if (!string.IsNullOrEmpty(extent.Lane) && !lanes.Contains(extent.Lane))
                lanes.Add(extent.Lane);
            return lanes;
        }

        /// <summary>
        /// The plan length of the ref link's line.
        /// </summary>
        private static double Length(nvdb.NetElementData refLink)
        {
            double length = 0.0;
            for (int i = 1; i < refLink.Points.Length; i++)
            {
                double dx = refLink.Points[i][0] - refLink.Points[i - 1][0], dy = refLink.Points[i][1] - refLink.Points[i - 1][1];
                length += System.Math.Sqrt(dx * dx + dy * dy);
            }
            return length;
        }

        private unsafe void Destruct()
        {
            if (null == m_impl)
                return;
            nvdb.NativeStore.Free(nvdb.NativeStore.Get<Index>(m_impl).Profile);
            nvdb.NativeStore.Free(m_impl);
            m_impl = null;
        }

        private static unsafe void Clear_(void* impl)
        {
            nvdb.NativeStore.Get<Index>(impl).RefLinks.Clear();
        }

        private static unsafe void AddRefLink_(void* impl, nvdb.NetElementSet* netElementSet)
        {
            Index index = nvdb.NativeStore.Get<Index>(impl);
            foreach (nvdb.NetElementData refLink in nvdb.NativeStore.Get<nvdb.NetElementSetData>(netElementSet))
            {
                if (!index.RefLinks.Any(link => link.Id == refLink.Id))
                    index.RefLinks.Add(refLink);
            }
        }

        private static unsafe void AddExternalFTypeId32_(void* impl, int fTypeId)
        {
            nvdb.NativeStore.Get<Index>(impl).ExternalFTypeIds.Add(fTypeId);
        }

        private static unsafe void* LinkSeqExternalPropertiesIndexer__m_profile(void* impl)
        {
            return nvdb.NativeStore.Get<Index>(impl).Profile;
        }

        private static unsafe void SetExtent(void* profile, double start, double end)
        {
            Profile extent = nvdb.NativeStore.Get<Profile>(profile);
            extent.Start = start;
            extent.End = end;
        }
    }
}
