#nullable disable annotations

using System;
using System.Collections.Generic;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriProjectBase: a project on the engine's project database (ProjectData): its coordinate
    /// systems, feature catalogue and groups, and its features read, queried, deleted, validated and moved to
    /// other coordinate systems.
    /// </summary>
    public unsafe abstract partial class QuadriProjectBase
    {
        #region Constructors

        internal QuadriProjectBase(QuadriModel quadriModel, nvdb.Project* project)
            : base(quadriModel, null)
        {
            if (null == project)
            {
                throw new ArgumentNullException("project");
            }

            m_Project = project;
            m_OwnerProject = this;
            m_IdToFeatureString = new Dictionary<int, String>();

            nvdb.ObjectPool* crsPool = nvdb.ObjectPool.Create();
            m_CRS = new CoordinateSystemID(nvdb.ObjectPool.Allocate<nvdb.WorldReferenceSystem>(crsPool, NativeData), crsPool);
            m_FeatureTypeGroups = new QuadriFeatureTypeGroupCollection(quadriModel, this, NativeData.TypeRegistry);
            m_AttributeTypeGroups = new QuadriAttributeTypeGroupCollection(quadriModel, this, NativeData.TypeRegistry);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The project's database.
        /// </summary>
        internal nvdb.ProjectData NativeData
        {
            get
            {
                return nvdb.NativeStore.Get<nvdb.ProjectData>(NativeProject);
            }
        }

        /// <summary>
        /// The coordinate reference systems of the project.
        /// </summary>
        public CoordinateSystemID CRS
        {
            get
            {
                EnsureNotDisposed();
                return m_CRS;
            }
        }

        /// <summary>
        /// The feature catalogue (type registry) of the project.
        /// </summary>
        public FeatureCatalogueInfo FeatureCatalogue
        {
            get
            {
                nvdb.TypeRegistryData registry = NativeData.TypeRegistry;
                FeatureCatalogueInfo info = new FeatureCatalogueInfo(registry.Id, registry.Name, registry.Standard, registry.Version, registry.Date, registry.Owner, registry.Producer);
                info.FileName = registry.FileName;
                return info;
            }
        }

        /// <summary>
        /// The feature type groups of the project's feature catalogue.
        /// </summary>
        public QuadriFeatureTypeGroupCollection FeatureTypeGroups
        {
            get
            {
                EnsureNotDisposed();
                return m_FeatureTypeGroups;
            }
        }

        /// <summary>
        /// The attribute type groups of the project's feature catalogue.
        /// </summary>
        public QuadriAttributeTypeGroupCollection AttributeTypeGroups
        {
            get
            {
                EnsureNotDisposed();
                return m_AttributeTypeGroups;
            }
        }

        /// <summary>
        /// The box around the geometry of all features, or null when there is none.
        /// </summary>
        public BoundingBox3D BoundingBox
        {
            get
            {
                using (QuadriFeatureSet features = GetCompleteFeatureSet())
                {
                    return features.BoundingBox;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The plain attribute types the reference link part types of the project's type registry give their parts.
        /// </summary>
        public QuadriAttributeTypeSet GetRefLinkPartAttributeTypes()
        {
            EnsureNotDisposed();
            SortedDictionary<int, nvdb.AttributeTypeData> types = new SortedDictionary<int, nvdb.AttributeTypeData>();
            foreach (nvdb.RefLinkPartTypeData partType in NativeData.TypeRegistry.RefLinkPartTypes.Values)
            {
                foreach (nvdb.AttributeTypeData attributeType in partType.AttributeTypes.Values)
                {
                    if (!attributeType.IsSpatial)
                    {
                        types[attributeType.Id] = attributeType;
                    }
                }
            }
            return QuadriAttributeTypeSet.Create(Model, this, types);
        }

        /// <summary>
        /// The shape attribute types of the project's type registry.
        /// </summary>
        public QuadriShapeAttributeTypeSet GetShapeAttributeTypes()
        {
            EnsureNotDisposed();
            if (null == m_shapeAttributeTypes)
            {
                m_shapeAttributeTypes = new QuadriShapeAttributeTypeSet(Model, this, NativeData.TypeRegistry.ShapeAttributeTypes);
            }
            return m_shapeAttributeTypes;
        }

        /// <summary>
        /// True when the project's type registry has any shape attribute type.
        /// </summary>
        public bool IsShapeAttributeTypesDefined
        {
            get { return GetShapeAttributeTypes().Count > 0; }
        }

        /// <summary>
        /// True when the project's type registry has the shape attribute <paramref name="kind"/>.
        /// </summary>
        public bool IsShapeAttributeTypeDefined(QuadriShapeAttributeType kind)
        {
            return null != GetShapeAttributeTypes().Find(kind);
        }

        /// <summary>
        /// Id of the project's type registry.
        /// </summary>
        public int GetTypeRegistryId()
        {
            EnsureNotDisposed();
            return NativeData.TypeRegistry.Id;
        }

        /// <summary>
        /// All feature types of the project's type registry.
        /// </summary>
        public QuadriFeatureTypeSet GetCompleteFeatureTypeSet()
        {
            EnsureNotDisposed();
            return QuadriFeatureTypeSet.Create(Model, this, NativeData.TypeRegistry.FeatureTypes.Values);
        }

        /// <summary>
        /// All features of the project.
        /// </summary>
        public QuadriFeatureSet GetCompleteFeatureSet()
        {
            EnsureNotDisposed();
            return QuadriFeatureSet.Create(Model, this, NativeData.Features.Values);
        }

        /// <summary>
        /// A feature set of the project that holds no features yet.
        /// </summary>
        public QuadriFeatureSet GetEmptyFeatureSet()
        {
            EnsureNotDisposed();
            return QuadriFeatureSet.Create(Model, this, new nvdb.FeatureData[0]);
        }

        /// <summary>
        /// The features of the project in the result of <paramref name="query"/> (a feature query or a selection).
        /// The engine keeps every feature in memory, so <paramref name="fromMemory"/> changes nothing.
        /// </summary>
        public QuadriFeatureSet GetFeatures(IQuery query, bool fromMemory = false)
        {
            EnsureNotDisposed();
            if (null == query)
            {
                throw new ArgumentNullException("query");
            }

            QuadriSelection selection = query as QuadriSelection;
            QuadriFeatureQuery featureQuery = null != selection ? selection.FeatureQuery : query as QuadriFeatureQuery;
            if (null == featureQuery)
            {
                throw new QuadriModelException((uint)ErrorCode.InvalidQueryType, ErrorMessages.EXCEPTION_INVALID_QUERY_TYPE);
            }

            return QuadriFeatureSet.Create(Model, this, featureQuery.GetResult(this));
        }

        /// <summary>
        /// The features of the project in the result of <paramref name="selection"/>: those its feature query picks
        /// and, when it names task definitions, that one of them made. The task definitions are the ids of
        /// <paramref name="taskTree"/>'s index.
        /// </summary>
        public QuadriFeatureSet GetFeaturesBySelection(QuadriSelection selection, QuadriTaskTree taskTree, bool fromMemory = false)
        {
            EnsureNotDisposed();
            QuadriFeatureSet features = GetFeatures(selection, fromMemory);
            if (selection.ChoosenTaskDefinitionIds.Count == 0)
            {
                return features;
            }

            using (features)
            {
                List<nvdb.FeatureData> result = new List<nvdb.FeatureData>();
                foreach (int featureId in features.GetFeaturesIdList())
                {
                    nvdb.FeatureData feature = NativeData.Features[featureId];
                    foreach (int taskDefinitionId in selection.ChoosenTaskDefinitionIds)
                    {
                        if (feature.TaskIds.Contains(taskDefinitionId))
                        {
                            result.Add(feature);
                            break;
                        }
                    }
                }
                return QuadriFeatureSet.Create(Model, this, result);
            }
        }

        /// <summary>
        /// All net elements of the project.
        /// </summary>
        public QuadriNetElementSet GetCompleteNetElementSet()
        {
            EnsureNotDisposed();
            return QuadriNetElementSet.Create(Model, this, NativeData.NetElements.Values);
        }

        /// <summary>
        /// All net element types of the project's type registry.
        /// </summary>
        public QuadriNetElementTypeSet GetCompleteNetElementTypeSet()
        {
            EnsureNotDisposed();
            return QuadriNetElementTypeSet.Create(Model, this, NativeData.TypeRegistry.NetElementTypes.Values);
        }

        /// <summary>
        /// True when the stretch from <paramref name="start"/> to <paramref name="end"/> (0 to 1) of the net element
        /// <paramref name="netElementId"/> lies within a section locked for editing.
        /// </summary>
        public bool IsInLockSection(int netElementId, double start, double end)
        {
            EnsureNotDisposed();
            foreach (nvdb.LockSectionData lockSection in NativeData.LockSections)
            {
                if (lockSection.NetElementId == netElementId && Math.Min(start, end) >= lockSection.Start && Math.Max(start, end) <= lockSection.End)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A net element set of the project that holds no net elements yet.
        /// </summary>
        public QuadriNetElementSet GetEmptyNetElementSet()
        {
            EnsureNotDisposed();
            return QuadriNetElementSet.Create(Model, this, new nvdb.NetElementData[0]);
        }

        /// <summary>
        /// The net elements of the project in the result of <paramref name="query"/> (a net element query or a
        /// selection).
        /// </summary>
        public QuadriNetElementSet GetNetElements(IQuery query, bool fromMemory)
        {
            EnsureNotDisposed();
            QuadriSelection selection = query as QuadriSelection;
            QuadriNetElementQuery netElementQuery = null != selection ? selection.NetElementQuery : query as QuadriNetElementQuery;
            if (null == netElementQuery)
            {
                throw new QuadriModelException((uint)ErrorCode.InvalidQueryType, ErrorMessages.EXCEPTION_INVALID_QUERY_TYPE);
            }

            List<nvdb.NetElementData> result = new List<nvdb.NetElementData>();
            foreach (nvdb.NetElementData netElement in NativeData.NetElements.Values)
            {
                if (netElementQuery.Matches(netElement))
                {
                    result.Add(netElement);
                }
            }
            return QuadriNetElementSet.Create(Model, this, result);
        }

        /// <summary>
        /// The net elements of the project in the result of <paramref name="selection"/> (its net element query).
        /// </summary>
        public QuadriNetElementSet GetNetElementsBySelection(QuadriSelection selection, QuadriTaskTree taskTree, bool fromMemory)
        {
            return GetNetElements(selection, fromMemory);
        }

        /// <summary>
        /// The feature types of the project's type registry in the result of <paramref name="query"/>: those of its
        /// group (all for group 0) that have an attribute of one of its spatial types and one of its value types
        /// (any, when a filter is empty).
        /// </summary>
        public QuadriFeatureTypeSet GetFeatureTypes(QuadriFeatureTypeQuery query)
        {
            EnsureNotDisposed();
            List<nvdb.FeatureTypeData> result = new List<nvdb.FeatureTypeData>();
            QuadriFeatureTypeGroup group = null;
            if (0 != query.FeatureTypeGroupId && !m_FeatureTypeGroups.TryGetGroup(query.FeatureTypeGroupId, out group))
            {
                return QuadriFeatureTypeSet.Create(Model, this, result);
            }

            foreach (nvdb.FeatureTypeData featureType in NativeData.TypeRegistry.FeatureTypes.Values)
            {
                if (null != group && !group.ContainsFeatureType(featureType.Id))
                {
                    continue;
                }

                bool spatialMatch = 0 == query.SpatialTypeFilter.Count;
                bool valueMatch = 0 == query.AttributeValueTypeFilter.Count;
                foreach (nvdb.AttributeTypeData attributeType in featureType.AttributeTypes.Values)
                {
                    if (attributeType.IsSpatial)
                    {
                        spatialMatch |= query.SpatialTypeFilter.Contains(QuadriSpatialTypeHelper.ToManagedType((nvdb.SpatialType)attributeType.SpatialType));
                    }
                    else
                    {
                        using (QuadriAttributeType wrapper = new QuadriAttributeType(Model, this, attributeType))
                        {
                            valueMatch |= query.AttributeValueTypeFilter.Contains(wrapper.ValueType);
                        }
                    }
                }
                if (spatialMatch && valueMatch)
                {
                    result.Add(featureType);
                }
            }
            return QuadriFeatureTypeSet.Create(Model, this, result);
        }

        /// <summary>
        /// Number of features of the project.
        /// </summary>
        public int GetFeatureCount(bool fromMemory)
        {
            EnsureNotDisposed();
            return NativeData.Features.Count;
        }

        /// <summary>
        /// Number of features of the project (the size the status bar shows).
        /// </summary>
        public int GetProjectSize()
        {
            return GetFeatureCount(false);
        }

        /// <summary>
        /// Number of net elements of the project.
        /// </summary>
        public int GetNetElementCount()
        {
            EnsureNotDisposed();
            return NativeData.NetElements.Count;
        }

        /// <summary>
        /// The ids of the read-only features an editor has opened for correction (null while it has opened none).
        /// </summary>
        public List<int> FeatureIDsOpenForCorrection { get; set; }

        /// <summary>
        /// The read-only reference link parts an editor has opened for correction, as their reference link's net
        /// element id and part number (null while it has opened none).
        /// </summary>
        public List<Tuple<int, int>> RefLinkPartIDsOpenForCorrection { get; set; }

        /// <summary>
        /// The features deleted from the project since it was opened.
        /// </summary>
        public QuadriFeatureSet GetDeletedFeatureSet()
        {
            EnsureNotDisposed();
            return QuadriFeatureSet.Create(Model, this, NativeData.DeletedFeatures.Values);
        }

        /// <summary>
        /// The net elements deleted from the project since it was opened.
        /// </summary>
        public QuadriNetElementSet GetDeletedNetElementSet()
        {
            EnsureNotDisposed();
            return QuadriNetElementSet.Create(Model, this, NativeData.DeletedNetElements.Values);
        }

        /// <summary>
        /// Deletes the feature <paramref name="featureId"/>; false when the project has no such feature.
        /// </summary>
        public bool DeleteFeatureById(int featureId)
        {
            EnsureNotDisposed();
            nvdb.FeatureData feature;
            if (!NativeData.Features.TryGetValue(featureId, out feature))
            {
                return false;
            }
            NativeData.Features.Remove(featureId);
            NativeData.DeletedFeatureIds.Add(featureId);
            NativeData.DeletedFeatures[featureId] = feature;
            m_IdToFeatureString.Remove(featureId);
            return true;
        }

        /// <summary>
        /// Checks the features against their types (see QuadriFeatureSet.ValidateFeatures). With
        /// <paramref name="includeUnchanged"/> unchanged features are checked as well as changed ones. What it finds
        /// is kept in <see cref="QuadriBase.LastValidationResults"/>.
        /// </summary>
        public bool ValidateDataSet(bool dirtyOnly, bool updateFlags, bool includeUnchanged, bool includeReadOnly, out bool foundFatal)
        {
            using (QuadriFeatureSet features = GetCompleteFeatureSet())
            {
                bool valid = features.ValidateFeatures(dirtyOnly && !includeUnchanged, updateFlags, includeReadOnly, out foundFatal);
                m_LastValidationResults = new List<ValidationResult>(features.LastValidationResults);
                return valid;
            }
        }

        /// <summary>
        /// The net elements of the project whose ids <paramref name="netElementIds"/> names (ids it does not hold are
        /// passed over), wrapped for <paramref name="model"/>.
        /// </summary>
        public QuadriNetElementSet GetNetElementSetFromIds(QuadriModel model, IEnumerable<int> netElementIds)
        {
            EnsureNotDisposed();
            List<nvdb.NetElementData> netElements = new List<nvdb.NetElementData>();
            foreach (int netElementId in netElementIds)
            {
                nvdb.NetElementData netElement;
                if (NativeData.NetElements.TryGetValue(netElementId, out netElement))
                {
                    netElements.Add(netElement);
                }
            }
            return QuadriNetElementSet.Create(model, this, netElements);
        }

        /// <summary>
        /// Deletes the net element <paramref name="netElementId"/> (as deleting the link or node itself does); false
        /// when the project holds no such net element.
        /// </summary>
        public bool DeleteNetElementById(int netElementId)
        {
            EnsureNotDisposed();
            nvdb.NetElementData netElement;
            if (!NativeData.NetElements.TryGetValue(netElementId, out netElement))
            {
                return false;
            }
            QuadriNetElementItem item = QuadriNetElementSet.Create(Model, this, new[] { netElement }).GetItem(0);
            QuadriRefLink link = item as QuadriRefLink;
            if (null != link)
            {
                link.Delete();
            }
            else
            {
                ((QuadriNetNode)item).Delete();
            }
            return true;
        }

        /// <summary>
        /// Checks the features as <see cref="ValidateDataSet(bool, bool, bool, bool, out bool)"/> does, writing nothing to
        /// the user's log: what it finds is kept in <see cref="LastValidationResults"/>.
        /// <paramref name="validationPerformed"/> tells whether the check ran.
        /// </summary>
        public bool ValidateDataSetNoUserLog(bool dirtyOnly, bool updateFlags, bool includeUnchanged, bool includeReadOnly, out bool validationPerformed)
        {
            EnsureNotDisposed();
            List<ValidationResult> results = new List<ValidationResult>();
            bool foundFatal;
            bool valid;
            using (QuadriFeatureSet features = GetCompleteFeatureSet())
            {
                valid = features.ValidateFeatures(dirtyOnly && !includeUnchanged, updateFlags, includeReadOnly, results, out foundFatal);
            }
            m_LastValidationResults = results;
            validationPerformed = true;
            return valid;
        }

        /// <summary>
        /// The features that are not deleted but are located on a net element that is (by one of their locational
        /// attributes), with the ids of those deleted net elements in <paramref name="deletedNetElementIds"/>.
        /// </summary>
        public QuadriFeatureSet GetFeaturesConnectedToDeletedNetElements(out List<int> deletedNetElementIds)
        {
            EnsureNotDisposed();
            nvdb.ProjectData project = NativeData;
            List<nvdb.FeatureData> features = new List<nvdb.FeatureData>();
            SortedSet<int> deleted = new SortedSet<int>();
            foreach (nvdb.FeatureData feature in project.Features.Values)
            {
                bool connected = false;
                foreach (nvdb.LocationalAttributeData location in feature.LocationalAttributes)
                {
                    if (project.DeletedNetElements.ContainsKey(location.NetElementId))
                    {
                        deleted.Add(location.NetElementId);
                        connected = true;
                    }
                }
                if (connected)
                {
                    features.Add(feature);
                }
            }
            deletedNetElementIds = new List<int>(deleted);
            return QuadriFeatureSet.Create(Model, this, features);
        }

        /// <summary>
        /// The changed features and net elements flagged to be kept while under construction, which may not be shared
        /// yet. The model engine keeps no such flag (a feature or net element is never under construction here), so
        /// both lists come back empty.
        /// </summary>
        public void GetChangedUnderConstructionPersistableObjects(out List<int> changedFeatureIds, out List<int> changedNetElementIds)
        {
            EnsureNotDisposed();
            changedFeatureIds = new List<int>();
            changedNetElementIds = new List<int>();
        }

        /// <summary>
        /// Deletes the features the flags name: those validation found incomplete, and those with no point inside the
        /// model's area of interest (the engine keeps no associations, so there are no invalid ones). Read-only
        /// features are kept unless <paramref name="cleanupReadOnlyObject"/>; with <paramref name="featureIds"/> only
        /// those features are looked at. Net elements are not kept by the engine.
        /// </summary>
        public void Cleanup(QuadriProjectCleanupFlag projectCleanupFlag, bool cleanupReadOnlyObject, IEnumerable<int> featureIds, IEnumerable<int> netElementIds)
        {
            EnsureNotDisposed();
            HashSet<int> onlyThese = null == featureIds ? null : new HashSet<int>(featureIds);
            Cyvovo.Core.Math.Polygon2D areaOfInterest = null == Model || null == Model.Information ? null : Model.Information.AreaOfInterest;
            List<int> toDelete = new List<int>();
            foreach (nvdb.FeatureData feature in NativeData.Features.Values)
            {
                if ((null != onlyThese && !onlyThese.Contains(feature.Id))
                    || (!cleanupReadOnlyObject && NativeData.TypeRegistry.FeatureTypes[feature.FeatureTypeId].IsDerived))
                {
                    continue;
                }

                bool incomplete = 0 != (projectCleanupFlag & QuadriProjectCleanupFlag.RemoveIncompletedObject) && feature.IsIncomplete;
                bool outside = 0 != (projectCleanupFlag & QuadriProjectCleanupFlag.RemoveOutsideObject) && null != areaOfInterest
                    && areaOfInterest.Count >= 3 && !IsInside(feature, areaOfInterest);
                if (incomplete || outside)
                {
                    toDelete.Add(feature.Id);
                }
            }
            foreach (int featureId in toDelete)
            {
                DeleteFeatureById(featureId);
            }
        }

        /// <summary>
        /// True when a point of the feature's geometry lies inside <paramref name="area"/>.
        /// </summary>
        private static bool IsInside(nvdb.FeatureData feature, Cyvovo.Core.Math.Polygon2D area)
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
        /// Moves every coordinate of the project's geometry with the operations (either may be null). With
        /// <paramref name="updateCrs"/> the project then takes the operations' target systems.
        /// </summary>
        public void ExecuteCoordinateOperation(CoordinateOperation projectedCoordinateOperation, CoordinateOperation verticalCoordinateOperation, bool updateCrs)
        {
            int failed = TryCoordinateOperation(projectedCoordinateOperation, verticalCoordinateOperation, updateCrs);
            if (0 != failed)
            {
                throw new InvalidOperationException(string.Format("{0} coordinates could not be transformed", failed));
            }
        }

        /// <summary>
        /// Moves every coordinate it can by the one operation from the project's CRS to another (heights with the
        /// points) and takes on its CRS; returns how many could not be moved.
        /// </summary>
        public int TryCoordinateOperation(CoordinateOperation coordinateOperation)
        {
            return TryCoordinateOperation(coordinateOperation, null, true);
        }

        /// <summary>
        /// Moves every coordinate it can and returns how many could not be moved.
        /// </summary>
        public int TryCoordinateOperation(CoordinateOperation projectedCoordinateOperation, CoordinateOperation verticalCoordinateOperation, bool updateCrs)
        {
            EnsureNotDisposed();
            int failed = 0;
            foreach (nvdb.FeatureData feature in NativeData.Features.Values)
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
                            try
                            {
                                double x = point[0], y = point[1], z = point.Length > 2 ? point[2] : 0.0;
                                if (null != projectedCoordinateOperation)
                                {
                                    projectedCoordinateOperation.Transform(point[0], point[1], z, ref x, ref y, ref z);
                                }
                                if (null != verticalCoordinateOperation && point.Length > 2)
                                {
                                    double vx = x, vy = y;
                                    verticalCoordinateOperation.Transform(x, y, z, ref vx, ref vy, ref z);
                                }
                                point[0] = x;
                                point[1] = y;
                                if (point.Length > 2)
                                {
                                    point[2] = z;
                                }
                                feature.IsDirty = true;
                            }
                            catch (Exception)
                            {
                                failed++;
                            }
                        }
                    }
                }
            }

            if (updateCrs)
            {
                if (null != projectedCoordinateOperation && null != projectedCoordinateOperation.ToCrs)
                {
                    m_CRS.ProjectedCrsId = projectedCoordinateOperation.ToCrs.ProjectedCrsId;
                }
                if (null != verticalCoordinateOperation && null != verticalCoordinateOperation.ToCrs)
                {
                    m_CRS.VerticalCrsId = verticalCoordinateOperation.ToCrs.VerticalCrsId;
                }
            }
            return failed;
        }

        /// <summary>
        /// A native set of the one feature <paramref name="featureId"/> in <paramref name="objectPool"/>, or null
        /// when the project has no such feature.
        /// </summary>
        internal nvdb.FeatureSet* GetFeatureSetForSingleFeature(int featureId, nvdb.ObjectPool* objectPool, bool fromMemory)
        {
            nvdb.FeatureData feature;
            if (!NativeData.Features.TryGetValue(featureId, out feature))
            {
                return null;
            }
            return nvdb.ObjectPool.Allocate<nvdb.FeatureSet>(objectPool, new nvdb.FeatureSetData(NativeData, new nvdb.FeatureData[] { feature }));
        }

        /// <summary>
        /// Stops change notifications until ResumeNotifications.
        /// </summary>
        public void SuspendNotifications()
        {
            m_NotificationsSuspended++;
        }

        /// <summary>
        /// Lets change notifications through again after SuspendNotifications.
        /// </summary>
        public void ResumeNotifications()
        {
            if (m_NotificationsSuspended > 0)
            {
                m_ResumingNotifications = true;
                try
                {
                    m_NotificationsSuspended--;
                }
                finally
                {
                    m_ResumingNotifications = false;
                }
            }
        }

        /// <summary>
        /// True while change notifications are let through.
        /// </summary>
        internal bool NotificationsEnabled
        {
            get
            {
                return 0 == m_NotificationsSuspended;
            }
        }

        /// <summary>
        /// Releases the native project once.
        /// </summary>
        private protected void this_close_clear()
        {
            if (null != m_Project)
            {
                nvdb.NativeStore.Free(m_Project);
                m_Project = null;
            }
        }

        #endregion

        #region Data members

        private int m_NotificationsSuspended;

        #endregion
    }
}
