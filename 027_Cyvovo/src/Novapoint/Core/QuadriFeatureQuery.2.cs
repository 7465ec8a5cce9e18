#nullable disable annotations

using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriFeatureQuery: the feature types it picks kept in step with the engine's feature query, and
    /// which features of a project are in its result.
    /// </summary>
    public partial class QuadriFeatureQuery
    {
        #region Constructors

        /// <summary>
        /// A query for <paramref name="modelId"/> that picks <paramref name="selectedFeatureTypes"/>.
        /// </summary>
        internal QuadriFeatureQuery(Guid modelId, SelectedFeatureTypeCollection selectedFeatureTypes)
            : this(modelId)
        {
            m_SelectedFeatureTypes = selectedFeatureTypes;
            selectedFeatureTypes.SetOwner(this);
            UpdateNative();
        }

        /// <summary>
        /// A query for <paramref name="modelId"/> that picks exactly the features of <paramref name="nativeFeatureSet"/>.
        /// </summary>
        internal static unsafe QuadriFeatureQuery CreateInstanceQuery(Guid modelId, nvdb.FeatureSet* nativeFeatureSet)
        {
            SelectedFeatureTypeCollection types = new SelectedFeatureTypeCollection(null);
            foreach (nvdb.FeatureData feature in nvdb.NativeStore.Get<nvdb.FeatureSetData>(nativeFeatureSet))
            {
                SelectedFeatureType type = types.Add(feature.FeatureTypeId);
                type.SelectionMode = FeatureTypeSelectionMode.Instances;
                type.FeatureInstanceIDs.Add(feature.Id);
            }
            return new QuadriFeatureQuery(modelId, types);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The first date of the feature versions the query takes (null for no limit): a version that ended before it
        /// is not in the result.
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// The last date of the feature versions the query takes (null for no limit): a version that started after it
        /// is not in the result.
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// The date the feature versions are taken at (null for any): only a version valid at it is in the result.
        /// </summary>
        public DateTime? RefDate { get; set; }

        /// <summary>
        /// Whether the result also takes the features that the picked features are associated with.
        /// </summary>
        public IncludeAssociatedFeatures IncludeAssociatedFeaturesInQuery { get; set; }

        /// <summary>
        /// The ids of the features the query picks one by one: the instances of type 0 (set by SetFeatureInstances)
        /// and those picked among the instances of a feature type.
        /// </summary>
        public List<int> GetFeatureInstances()
        {
            EnsureNotDisposed();
            List<int> ids = GetFeatureInstancesFromTypeQuery();
            if (m_SelectedFeatureTypes.Contains(0) && m_SelectedFeatureTypes[0].SelectionMode == FeatureTypeSelectionMode.Instances)
            {
                ids.InsertRange(0, m_SelectedFeatureTypes[0].FeatureInstanceIDs);
            }
            return ids;
        }

        /// <summary>
        /// The ids of the features the query picks among the instances of their feature type (type 0 left out).
        /// </summary>
        public List<int> GetFeatureInstancesFromTypeQuery()
        {
            return GetTypeInstancesMapFromTypeQuery().Values.SelectMany(ids => ids).ToList();
        }

        /// <summary>
        /// The features the query picks among the instances of their feature type, by feature type (type 0 left out).
        /// </summary>
        public Dictionary<int, List<int>> GetTypeInstancesMapFromTypeQuery()
        {
            EnsureNotDisposed();
            Dictionary<int, List<int>> idsByType = new Dictionary<int, List<int>>();
            foreach (SelectedFeatureType type in m_SelectedFeatureTypes)
            {
                if (0 != type.FeatureTypeId && type.SelectionMode == FeatureTypeSelectionMode.Instances)
                {
                    idsByType.Add(type.FeatureTypeId, new List<int>(type.FeatureInstanceIDs));
                }
            }
            return idsByType;
        }

        /// <summary>
        /// The ids of the feature types the query picks (whole, filtered or by instance).
        /// </summary>
        public List<int> FindListOfFeatureTypes()
        {
            EnsureNotDisposed();
            return m_SelectedFeatureTypes.Select(type => type.FeatureTypeId).ToList();
        }

        /// <summary>
        /// The features the query picks among the instances of <paramref name="featureTypeId"/> (none when it picks
        /// that type otherwise, or not at all).
        /// </summary>
        public List<int> FindListOfFeatureInstancesByType(int featureTypeId)
        {
            EnsureNotDisposed();
            return m_SelectedFeatureTypes.Contains(featureTypeId) && m_SelectedFeatureTypes[featureTypeId].SelectionMode == FeatureTypeSelectionMode.Instances
                ? new List<int>(m_SelectedFeatureTypes[featureTypeId].FeatureInstanceIDs)
                : new List<int>();
        }

        /// <summary>
        /// The features of <paramref name="project"/> in the query's result: those it matches and, when it includes
        /// associated features, the features their association attributes point at, and theirs in turn.
        /// </summary>
        internal List<nvdb.FeatureData> GetResult(QuadriProjectBase project)
        {
            nvdb.ProjectData data = project.NativeData;
            List<nvdb.FeatureData> result = new List<nvdb.FeatureData>();
            foreach (nvdb.FeatureData feature in data.Features.Values)
            {
                if (Matches(project, feature))
                {
                    result.Add(feature);
                }
            }
            if (IncludeAssociatedFeaturesInQuery == IncludeAssociatedFeatures.None)
            {
                return result;
            }

            HashSet<int> taken = new HashSet<int>(result.Select(feature => feature.Id));
            for (int i = 0; i < result.Count; i++)
            {
                foreach (nvdb.AttributeTypeData attributeType in data.TypeRegistry.FeatureTypes[result[i].FeatureTypeId].AttributeTypes.Values)
                {
                    object value;
                    nvdb.FeatureData associated;
                    if (0 != attributeType.AssociatedFeatureTypeId && result[i].Attributes.TryGetValue(attributeType.Id, out value)
                        && value is int && data.Features.TryGetValue((int)value, out associated) && taken.Add(associated.Id))
                    {
                        result.Add(associated);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// True when the version of <paramref name="feature"/> is within the query's dates.
        /// </summary>
        private bool IsInDates(nvdb.FeatureData feature)
        {
            DateTime? versionStart = feature.VersionStartDate;
            DateTime? versionEnd = feature.VersionEndDate;
            if (StartDate.HasValue && versionEnd.HasValue && versionEnd.Value < StartDate.Value)
            {
                return false;
            }
            if (EndDate.HasValue && versionStart.HasValue && versionStart.Value > EndDate.Value)
            {
                return false;
            }
            return !RefDate.HasValue
                || ((!versionStart.HasValue || versionStart.Value <= RefDate.Value) && (!versionEnd.HasValue || versionEnd.Value > RefDate.Value));
        }

        /// <summary>
        /// True when <paramref name="feature"/> of <paramref name="project"/> is in the query's result: the query takes
        /// every feature, or picks the feature's whole type, or picks the feature itself (among the instances of its
        /// type, or of type 0, the instances of any type).
        /// </summary>
        internal bool Matches(QuadriProjectBase project, nvdb.FeatureData feature)
        {
            EnsureNotDisposed();
            if (!SelectAllLocations && LocationShapes.Count > 0 && !IsInLocationShapes(feature))
            {
                return false;
            }
            if (!IsInDates(feature))
            {
                return false;
            }
            if (SelectAll)
            {
                return true;
            }

            foreach (int featureTypeId in new int[] { feature.FeatureTypeId, 0 })
            {
                if (!m_SelectedFeatureTypes.Contains(featureTypeId))
                {
                    continue;
                }

                SelectedFeatureType selected = m_SelectedFeatureTypes[featureTypeId];
                switch (selected.SelectionMode)
                {
                    case FeatureTypeSelectionMode.FullType:
                        if (featureTypeId == feature.FeatureTypeId)
                        {
                            return true;
                        }
                        break;
                    case FeatureTypeSelectionMode.Instances:
                        if (selected.FeatureInstanceIDs.Contains(feature.Id))
                        {
                            return true;
                        }
                        break;
                    case FeatureTypeSelectionMode.Filtered:
                        if (featureTypeId == feature.FeatureTypeId && selected.FeatureFilter.Matches(project, feature))
                        {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// True when <paramref name="item"/> is in the query's result.
        /// </summary>
        internal bool Matches(QuadriFeatureItem item)
        {
            return (object)item.Project != null && item.Project.NativeData.Features.ContainsKey(item.FeatureId)
                && Matches(item.Project, item.Project.NativeData.Features[item.FeatureId]);
        }

        /// <summary>
        /// True when a point of the feature's geometry lies in one of the query's area shapes that take features, and
        /// none lies in an area shape that leaves them out.
        /// </summary>
        private bool IsInLocationShapes(nvdb.FeatureData feature)
        {
            bool taken = false;
            bool anyTaking = false;
            foreach (QuadriLocationShapeBase shape in LocationShapes)
            {
                QuadriLocationRefLinkSection section = shape as QuadriLocationRefLinkSection;
                QuadriLocationFeatureShape featureShape = shape as QuadriLocationFeatureShape;
                Cyvovo.Core.Math.Polygon2D area = shape.Shape;
                if (null == area && null == section && (null == featureShape || null == featureShape.Feature))
                {
                    continue;
                }
                QuadriLocationFreeShape freeShape = shape as QuadriLocationFreeShape;
                bool exclude = null != freeShape ? freeShape.Exclude : null != section && section.Exclude;
                bool inside = null != section ? IsOnSection(feature.LocationalAttributes, section)
                    : null != featureShape ? QuadriLocationRefLinkSection.CreateMultipleFromFeature(featureShape.Feature).Any(s => IsOnSection(feature.LocationalAttributes, s))
                    : HasPointInside(feature, area);
                if (exclude && inside)
                {
                    return false;
                }
                if (!exclude)
                {
                    anyTaking = true;
                    taken |= inside;
                }
            }
            return taken || !anyTaking;
        }

        /// <summary>
        /// True when one of the extents (or the extents of a list extent) lies on the section's net element within
        /// the section: a point extent between its ends, a line extent overlapping it.
        /// </summary>
        private static bool IsOnSection(IEnumerable<nvdb.LocationalAttributeData> extents, QuadriLocationRefLinkSection section)
        {
            double from = Math.Min(section.StartPosition, section.EndPosition);
            double to = Math.Max(section.StartPosition, section.EndPosition);
            foreach (nvdb.LocationalAttributeData extent in extents)
            {
                if (nvdb.ExtentType.List == extent.ExtentType)
                {
                    if (IsOnSection(extent.Items, section))
                    {
                        return true;
                    }
                }
                else if (extent.NetElementId == section.NetElementId
                    && ((nvdb.ExtentType.Point == extent.ExtentType && extent.Start >= from && extent.Start <= to)
                        || (nvdb.ExtentType.Line == extent.ExtentType && Math.Min(extent.Start, extent.End) <= to && Math.Max(extent.Start, extent.End) >= from)))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool HasPointInside(nvdb.FeatureData feature, Cyvovo.Core.Math.Polygon2D area)
        {
            foreach (object value in feature.Attributes.Values)
            {
                double[][][] geometry = value as double[][][];
                if (null == geometry)
                {
                    continue;
                }
                foreach (double[][] part in geometry)
                {
                    foreach (double[] point in part)
                    {
                        if (area.IsPointInside(new Cyvovo.Core.Math.Point2D(point[0], point[1])))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Picks the features <paramref name="featureIds"/> as the instances of <paramref name="featureTypeId"/>
        /// (0: of any type) in the engine's query.
        /// </summary>
        private unsafe void SetFeatureInstancesByType(int featureTypeId, IEnumerable<int> featureIds)
        {
            nvdb.FeatureQueryData data = EnsureNative();
            data.Modes[featureTypeId] = (int)FeatureTypeSelectionMode.Instances;
            data.Instances[featureTypeId] = new List<int>(featureIds);
        }

        /// <summary>
        /// Picks, for each feature type of <paramref name="featureIdsByType"/>, its listed features as its instances.
        /// </summary>
        public void SetFeatureInstancesByType(IDictionary<int, List<int>> featureIdsByType)
        {
            EnsureNotDisposed();
            foreach (KeyValuePair<int, List<int>> ids in featureIdsByType)
            {
                SetFeatureInstancesByType(ids.Key, ids.Value);
            }
            UpdateManaged();
        }

        /// <summary>
        /// Brings the selected feature types in line with the engine's query.
        /// </summary>
        private protected unsafe void UpdateManaged()
        {
            if (null == m_FeatureQuery)
            {
                return;
            }

            nvdb.FeatureQueryData data = nvdb.NativeStore.Get<nvdb.FeatureQueryData>(m_FeatureQuery);
            m_SelectedFeatureTypesUpdating = true;
            try
            {
                m_SelectedFeatureTypes.Clear();
                foreach (KeyValuePair<int, int> mode in data.Modes)
                {
                    SelectedFeatureType type = m_SelectedFeatureTypes.Add(mode.Key);
                    List<int> instances;
                    if (data.Instances.TryGetValue(mode.Key, out instances))
                    {
                        type.FeatureInstanceIDs.AddRange(instances);
                    }
                    type.SelectionMode = (FeatureTypeSelectionMode)mode.Value;
                }
            }
            finally
            {
                m_SelectedFeatureTypesUpdating = false;
            }
        }

        /// <summary>
        /// Writes the selected feature types into the engine's query.
        /// </summary>
        private void UpdateNative()
        {
            nvdb.FeatureQueryData data = EnsureNative();
            data.Modes.Clear();
            data.Instances.Clear();
            foreach (SelectedFeatureType type in m_SelectedFeatureTypes)
            {
                data.Modes[type.FeatureTypeId] = (int)type.SelectionMode;
                if (type.FeatureInstanceIDs.Count > 0)
                {
                    data.Instances[type.FeatureTypeId] = new List<int>(type.FeatureInstanceIDs);
                }
            }
        }

        /// <summary>
        /// The engine's query, made when the query has none yet.
        /// </summary>
        private unsafe nvdb.FeatureQueryData EnsureNative()
        {
            if (null == m_FeatureQuery)
            {
                m_FeatureQueryPool = nvdb.ObjectPool.Create();
                m_FeatureQuery = nvdb.ObjectPool.Allocate<nvdb.FeatureQuery>(m_FeatureQueryPool, new nvdb.FeatureQueryData());
            }
            return nvdb.NativeStore.Get<nvdb.FeatureQueryData>(m_FeatureQuery);
        }

        /// <summary>
        /// Copies the feature types <paramref name="source"/> picks into <paramref name="destination"/>.
        /// </summary>
        private static unsafe void CloneFeatureQuery(nvdb.FeatureQuery* source, nvdb.FeatureQuery* destination)
        {
            if (null == source || null == destination)
            {
                return;
            }

            nvdb.FeatureQueryData from = nvdb.NativeStore.Get<nvdb.FeatureQueryData>(source);
            nvdb.FeatureQueryData to = nvdb.NativeStore.Get<nvdb.FeatureQueryData>(destination);
            to.Modes.Clear();
            to.Instances.Clear();
            foreach (KeyValuePair<int, int> mode in from.Modes)
            {
                to.Modes.Add(mode.Key, mode.Value);
            }
            foreach (KeyValuePair<int, List<int>> instances in from.Instances)
            {
                to.Instances.Add(instances.Key, new List<int>(instances.Value));
            }
        }

        void ISelectedFeatureTypeOwner.NotifyChange(SelectedFeatureType selectedFeatureType)
        {
            if (!m_SelectedFeatureTypesUpdating)
            {
                UpdateNative();
                NotifyChange();
            }
        }

        QuadriFeatureFilter ISelectedFeatureTypeOwner.GetFilterSet(SelectedFeatureType selectedFeatureType)
        {
            return QuadriFeatureFilter.CreateRoot(selectedFeatureType);
        }

        protected override unsafe void Dispose(bool disposing)
        {
            if (!IsDisposed() && null != m_FeatureQueryPool)
            {
                nvdb.ObjectPool.Release(m_FeatureQueryPool);
                m_FeatureQueryPool = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        private unsafe nvdb.ObjectPool* m_FeatureQueryPool;
    }
}
