#nullable disable annotations

using System;
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriFeatureItem: the feature as the project's database holds it (type, name, state, versions,
    /// attributes and geometry), and whether it is in a query.
    /// </summary>
    public partial class QuadriFeatureItem
    {
        #region Properties

        /// <summary>
        /// Is the feature alive: also not while its project no longer holds it (deleted through another set or item).
        /// </summary>
        public override bool IsAlive
        {
            get { return base.IsAlive && Project.NativeData.Features.ContainsKey(m_FeatureId); }
        }

        /// <summary>
        /// Id of the feature's type.
        /// </summary>
        public int FeatureTypeId
        {
            get
            {
                EnsureNotDisposed();
                if (m_FeatureTypeId < 0)
                {
                    m_FeatureTypeId = NativeFeature.FeatureTypeId;
                }
                return m_FeatureTypeId;
            }
        }

        /// <summary>
        /// The feature's type.
        /// </summary>
        public QuadriFeatureTypeItem FeatureType
        {
            get
            {
                EnsureNotDisposed();
                return Project.FeatureTypes[FeatureTypeId];
            }
        }

        /// <summary>
        /// Name of the feature's type.
        /// </summary>
        public string FeatureTypeName
        {
            get
            {
                return FeatureType.Name;
            }
        }

        /// <summary>
        /// Name of the feature.
        /// </summary>
        public string Name
        {
            get
            {
                return NativeFeature.Name;
            }
            set
            {
                nvdb.FeatureData feature = NativeFeature;
                feature.Name = value ?? string.Empty;
                feature.IsDirty = true;
            }
        }

        /// <summary>
        /// The feature's lasting id.
        /// </summary>
        public Guid GUID
        {
            get
            {
                return NativeFeature.Guid;
            }
        }

        /// <summary>
        /// The feature's guid (as <see cref="GUID"/>).
        /// </summary>
        public Guid Guid
        {
            get
            {
                return GUID;
            }
        }

        /// <summary>
        /// Version of the feature.
        /// </summary>
        public int VersionID
        {
            get
            {
                EnsureNotDisposed();
                return m_FeatureVersionId;
            }
        }

        /// <summary>
        /// When this version of the feature started to be valid, if known.
        /// </summary>
        public DateTime? VersionStartDate
        {
            get
            {
                return NativeFeature.VersionStartDate;
            }
            set
            {
                NativeFeature.VersionStartDate = value;
                NativeFeature.IsDirty = true;
            }
        }

        /// <summary>
        /// When this version of the feature stopped being valid, or null for the current version.
        /// </summary>
        public DateTime? VersionEndDate
        {
            get
            {
                return NativeFeature.VersionEndDate;
            }
            set
            {
                NativeFeature.VersionEndDate = value;
                NativeFeature.IsDirty = true;
            }
        }

        /// <summary>
        /// How many versions of the feature the project holds: this one and its earlier versions, the ended features
        /// that share its lasting id (a new version is a copy that keeps it, and the version before it ends).
        /// </summary>
        public int NumberOfFeatureVersions
        {
            get
            {
                EnsureNotDisposed();
                return 1 + GetEarlierVersions().Count;
            }
        }

        /// <summary>
        /// Removes the current version of the feature: the feature takes back the name, values, locations and dates
        /// of its latest earlier version, and that version's record leaves the project. A feature keeps at least one
        /// version: with no earlier version held, nothing can be removed.
        /// </summary>
        public void RemoveCurrentFeatureVersion()
        {
            List<nvdb.FeatureData> earlier = GetEarlierVersions();
            if (0 == earlier.Count)
            {
                throw new InvalidOperationException(String.Format("Feature {0} has no earlier version to fall back to.", m_FeatureId));
            }
            earlier.Sort((a, b) => Nullable.Compare(a.VersionEndDate, b.VersionEndDate));
            nvdb.FeatureData previous = earlier[earlier.Count - 1];
            nvdb.FeatureData current = NativeFeature;
            nvdb.ProjectData project = Project.NativeData;
            current.Name = previous.Name;
            current.Attributes.Clear();
            foreach (KeyValuePair<int, object> attribute in previous.Attributes)
            {
                current.Attributes[attribute.Key] = attribute.Value;
            }
            current.LocationalAttributes.Clear();
            current.LocationalAttributes.AddRange(previous.LocationalAttributes);
            current.VersionStartDate = previous.VersionStartDate;
            current.VersionEndDate = previous.VersionEndDate;
            current.IsDirty = true;
            project.DeletedFeatures[previous.Id] = previous;
            project.Features.Remove(previous.Id);
            project.DeletedFeatureIds.Add(previous.Id);
        }

        /// <summary>
        /// Makes a new version of the feature from <paramref name="startDate"/>: what it was until then is kept as its
        /// earlier version (a copy with its lasting id, ended at that date), and the feature goes on as the new one.
        /// </summary>
        public void CreateFeatureVersion(DateTime startDate)
        {
            QuadriFeatureItem earlier = Project.GetEmptyFeatureSet().CreateFeatureCopy(this, true);
            earlier.VersionStartDate = VersionStartDate;
            earlier.VersionEndDate = startDate;
            VersionStartDate = startDate;
        }

        /// <summary>
        /// The records of the project's earlier versions of the feature: other features that share its lasting id and
        /// have ended.
        /// </summary>
        private List<nvdb.FeatureData> GetEarlierVersions()
        {
            nvdb.FeatureData current = NativeFeature;
            List<nvdb.FeatureData> versions = new List<nvdb.FeatureData>();
            foreach (nvdb.FeatureData feature in Project.NativeData.Features.Values)
            {
                if (feature.Id != current.Id && feature.Guid == current.Guid && Guid.Empty != current.Guid && feature.VersionEndDate.HasValue)
                {
                    versions.Add(feature);
                }
            }
            return versions;
        }

        /// <summary>
        /// The number of bytes the feature takes in the model's file; with <paramref name="modifiedOnly"/> 0 while it
        /// is unchanged.
        /// </summary>
        public ulong GetStreamSize(bool modifiedOnly)
        {
            nvdb.FeatureData feature = NativeFeature;
            return modifiedOnly && !feature.IsDirty ? 0 : nvdb.ProjectData.GetStreamSize(feature);
        }

        /// <summary>
        /// The state of the feature against the model server.
        /// </summary>
        public QuadriItemServerState FeatureState
        {
            get
            {
                nvdb.FeatureData feature = NativeFeature;
                if (feature.IsReadOnly)
                {
                    return QuadriItemServerState.ReadOnly;
                }
                return feature.IsDirty ? (feature.IsSaved ? QuadriItemServerState.Modified : QuadriItemServerState.New) : QuadriItemServerState.Normal;
            }
        }

        /// <summary>
        /// The feature's flags from the model server, by name: "ReadOnly" (True when only the server may change it);
        /// read, also "LocallyNew" (True for a feature made here and never saved).
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> Flags
        {
            get
            {
                return new System.Collections.Generic.Dictionary<string, string>
                {
                    { "ReadOnly", NativeFeature.IsReadOnly.ToString() },
                    { "LocallyNew", (!NativeFeature.IsSaved).ToString() }
                };
            }
            set
            {
                string readOnly;
                if (value.TryGetValue("ReadOnly", out readOnly))
                {
                    NativeFeature.IsReadOnly = bool.Parse(readOnly);
                }
            }
        }

        /// <summary>
        /// True when the feature has changed since the model was saved.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return NativeFeature.IsDirty;
            }
        }

        /// <summary>
        /// True when the last validation found the feature incomplete.
        /// </summary>
        public bool IsIncomplete
        {
            get
            {
                return NativeFeature.IsIncomplete;
            }
        }

        /// <summary>
        /// The plain attributes of the feature.
        /// </summary>
        public unsafe QuadriAttributeSet Attributes
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_QuadriAttributeSet)
                {
                    nvdb.FeatureData feature = NativeFeature;
                    SortedDictionary<int, nvdb.AttributeTypeData> types = Project.NativeData.TypeRegistry.FeatureTypes[feature.FeatureTypeId].AttributeTypes;
                    nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
                    nvdb.AttributeSetData data = new nvdb.AttributeSetData(feature.Attributes, types);
                    data.Feature = feature;
                    m_QuadriAttributeSet = new QuadriAttributeSet(Model, Project, objectPool,
                        nvdb.ObjectPool.Allocate<nvdb.AttributeSet>(objectPool, data),
                        nvdb.ObjectPool.Allocate<nvdb.AttributeTypeSet>(objectPool, types));
                }
                return m_QuadriAttributeSet;
            }
        }

        /// <summary>
        /// The spatial attributes (geometry) of the feature.
        /// </summary>
        public unsafe QuadriSpatialAttributeSet SpatialAttributes
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_QuadriSpatialAttributeSet)
                {
                    nvdb.FeatureData feature = NativeFeature;
                    SortedDictionary<int, nvdb.AttributeTypeData> types = Project.NativeData.TypeRegistry.FeatureTypes[feature.FeatureTypeId].AttributeTypes;
                    nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
                    nvdb.AttributeSetData data = new nvdb.AttributeSetData(feature.Attributes, types);
                    data.Feature = feature;
                    m_QuadriSpatialAttributeSet = new QuadriSpatialAttributeSet(Model, Project, objectPool,
                        nvdb.ObjectPool.Allocate<nvdb.SpatialAttributeSet>(objectPool, data),
                        nvdb.ObjectPool.Allocate<nvdb.SpatialAttributeTypeSet>(objectPool, types));
                }
                return m_QuadriSpatialAttributeSet;
            }
        }

        /// <summary>
        /// The locational attributes of the feature: where it lies on the network.
        /// </summary>
        public QuadriLocationalAttributeSet LocationalAttributes
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_QuadriLocationalAttributeSet)
                {
                    nvdb.FeatureData feature = NativeFeature;
                    m_QuadriLocationalAttributeSet = QuadriLocationalAttributeSet.Create(Model, Project, feature.LocationalAttributes,
                        Project.NativeData.TypeRegistry.FeatureTypes[feature.FeatureTypeId].LocationalAttributeTypes, feature);
                }
                return m_QuadriLocationalAttributeSet;
            }
        }

        /// <summary>
        /// Removes the feature's locational attributes (and the extents of its list extents) that lie on a net
        /// element in the result of <paramref name="netElementQuery"/>.
        /// </summary>
        public void RemoveLocationalAttributesFromNetElementQuery(QuadriNetElementQuery netElementQuery)
        {
            EnsureNotDisposed();
            nvdb.FeatureData feature = NativeFeature;
            if (RemoveLocationalAttributes(feature.LocationalAttributes, netElementQuery) > 0)
            {
                LocationalAttributesChanged(feature);
            }
        }

        /// <summary>
        /// Removes all the feature's locational attributes: a change for good, which leaves the model modified.
        /// </summary>
        public void RemoveAllLocationalAttributes()
        {
            EnsureNotDisposed();
            nvdb.FeatureData feature = NativeFeature;
            if (feature.LocationalAttributes.Count > 0)
            {
                feature.LocationalAttributes.Clear();
                LocationalAttributesChanged(feature);
                Model?.SetContentModified();
            }
        }

        /// <summary>
        /// Moves the feature's locational attributes (and the extents of its list extents) that lie on
        /// <paramref name="oldNetElement"/> onto <paramref name="newNetElement"/>, at the same places; returns how many
        /// were moved.
        /// </summary>
        public int ReplaceNetElementInLocationalAttributes(QuadriNetElementItem oldNetElement, QuadriNetElementItem newNetElement)
        {
            EnsureNotDisposed();
            nvdb.FeatureData feature = NativeFeature;
            int replaced = ReplaceNetElement(feature.LocationalAttributes, oldNetElement.NetElementId, newNetElement.NetElementId);
            if (replaced > 0)
            {
                LocationalAttributesChanged(feature);
            }
            return replaced;
        }

        private static int ReplaceNetElement(List<nvdb.LocationalAttributeData> locationalAttributes, int oldId, int newId)
        {
            int replaced = 0;
            foreach (nvdb.LocationalAttributeData locationalAttribute in locationalAttributes)
            {
                replaced += ReplaceNetElement(locationalAttribute.Items, oldId, newId);
                if (locationalAttribute.NetElementId == oldId)
                {
                    locationalAttribute.NetElementId = newId;
                    replaced++;
                }
                if (locationalAttribute.EntryNetElementId == oldId)
                {
                    locationalAttribute.EntryNetElementId = newId;
                }
                if (locationalAttribute.ExitNetElementId == oldId)
                {
                    locationalAttribute.ExitNetElementId = newId;
                }
            }
            return replaced;
        }

        /// <summary>
        /// Checks the feature against its type as <see cref="QuadriFeatureSet.ValidateFeatures(bool, bool, bool, out bool)"/>
        /// does: the severity of the worst fault found, OK when none.
        /// </summary>
        public QuadriSeverity ValidateFeature()
        {
            EnsureNotDisposed();
            List<ValidationResult> results = new List<ValidationResult>();
            bool foundFatal;
            QuadriFeatureSet.Create(Model, Project, new nvdb.FeatureData[] { NativeFeature }).ValidateFeatures(false, false, true, results, out foundFatal);
            if (foundFatal)
            {
                return QuadriSeverity.Error;
            }
            return 0 == results.Count ? QuadriSeverity.OK : QuadriSeverity.Warning;
        }

        /// <summary>
        /// Marks <paramref name="feature"/> changed and lets LocationalAttributes read its locations again.
        /// </summary>
        private void LocationalAttributesChanged(nvdb.FeatureData feature)
        {
            feature.IsDirty = true;
            if (null != m_QuadriLocationalAttributeSet)
            {
                m_QuadriLocationalAttributeSet.Dispose();
                m_QuadriLocationalAttributeSet = null;
            }
        }

        private int RemoveLocationalAttributes(List<nvdb.LocationalAttributeData> locationalAttributes, QuadriNetElementQuery netElementQuery)
        {
            int removed = 0;
            foreach (nvdb.LocationalAttributeData locationalAttribute in locationalAttributes)
            {
                removed += RemoveLocationalAttributes(locationalAttribute.Items, netElementQuery);
            }
            removed += locationalAttributes.RemoveAll(l =>
            {
                nvdb.NetElementData netElement;
                return Project.NativeData.NetElements.TryGetValue(l.NetElementId, out netElement) && netElementQuery.Matches(netElement);
            });
            return removed;
        }

        /// <summary>
        /// The box around the feature's geometry, or null when it has none.
        /// </summary>
        public override BoundingBox3D BoundingBox
        {
            get
            {
                EnsureNotDisposed();
                BoundingBox3D box = null;
                foreach (object value in NativeFeature.Attributes.Values)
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
                            Point3D p = new Point3D(point[0], point[1], point.Length > 2 ? point[2] : 0.0);
                            BoundingBox3D pointBox = new BoundingBox3D(p, p);
                            box = null == box ? pointBox : box + pointBox;
                        }
                    }
                }
                return box;
            }
        }

        /// <summary>
        /// The feature as the project's database holds it.
        /// </summary>
        private nvdb.FeatureData NativeFeature
        {
            get
            {
                EnsureNotDisposed();
                nvdb.FeatureData feature;
                if (null == Project || !(Project.NativeData.Features.TryGetValue(m_FeatureId, out feature)
                    || Project.NativeData.DeletedFeatures.TryGetValue(m_FeatureId, out feature)))
                {
                    throw new QuadriModelException((uint)ErrorCode.InvalidFeatureId, ErrorMessages.ERROR_INVALID_FEATURE_ID);
                }
                return feature;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gives the feature the name, attribute values, geometry and locations of <paramref name="source"/> (a copy
        /// of it kept elsewhere, e.g. in a backup model), keeping its own id and version.
        /// </summary>
        public void ReplaceFeature(QuadriFeatureItem source)
        {
            if (null == source)
            {
                throw new ArgumentNullException("source");
            }
            nvdb.FeatureData from = source.NativeFeature;
            nvdb.FeatureData feature = NativeFeature;
            feature.Name = from.Name;
            feature.Attributes.Clear();
            foreach (KeyValuePair<int, object> attribute in from.Attributes)
            {
                feature.Attributes[attribute.Key] = QuadriModel.CopyValue(attribute.Value);
            }
            feature.LocationalAttributes.Clear();
            using (QuadriNetElementIdList sameNetElements = new QuadriNetElementIdList())
            {
                sameNetElements.AddRange(Project.NativeData.NetElements.Keys);
                QuadriModel.CopyLocationalAttributes(from.LocationalAttributes, feature.LocationalAttributes, sameNetElements);
            }
            if (null != m_QuadriAttributeSet)
            {
                m_QuadriAttributeSet.Dispose();
                m_QuadriAttributeSet = null;
            }
            if (null != m_QuadriSpatialAttributeSet)
            {
                m_QuadriSpatialAttributeSet.Dispose();
                m_QuadriSpatialAttributeSet = null;
            }
            LocationalAttributesChanged(feature);
            if (null != Model)
            {
                Model.NotifyObjectUpdated(this, false);
            }
        }

        /// <summary>
        /// A feature may be deleted unless it is read-only.
        /// </summary>
        public bool CanBeDeleted()
        {
            return IsAlive && !ReadOnly;
        }

        /// <summary>
        /// The read-only features of the project whose association attribute points at this feature: deleting it
        /// would change them, so they prevent the delete.
        /// </summary>
        public QuadriFeatureSet GetReadOnlyAssociatedFeaturesThatPreventDelete()
        {
            int featureId = FeatureId;
            nvdb.ProjectData project = Project.NativeData;
            List<nvdb.FeatureData> features = new List<nvdb.FeatureData>();
            foreach (nvdb.FeatureData other in project.Features.Values)
            {
                nvdb.FeatureTypeData type = project.TypeRegistry.FeatureTypes[other.FeatureTypeId];
                if (other.Id == featureId || !(other.IsReadOnly || type.IsDerived))
                {
                    continue;
                }
                foreach (nvdb.AttributeTypeData attributeType in type.AttributeTypes.Values)
                {
                    object value;
                    if (0 != attributeType.AssociatedFeatureTypeId && other.Attributes.TryGetValue(attributeType.Id, out value)
                        && value is int && featureId == (int)value)
                    {
                        features.Add(other);
                        break;
                    }
                }
            }
            return QuadriFeatureSet.Create(Model, Project, features);
        }

        /// <summary>
        /// The features this feature's association attributes of <paramref name="affiliationType"/> point at (its
        /// parents in those associations).
        /// </summary>
        public QuadriFeatureSet GetAssociationParents(QuadriAffiliationType affiliationType)
        {
            nvdb.FeatureData feature = NativeFeature;
            nvdb.ProjectData project = Project.NativeData;
            List<nvdb.FeatureData> parents = new List<nvdb.FeatureData>();
            foreach (nvdb.AttributeTypeData attributeType in project.TypeRegistry.FeatureTypes[feature.FeatureTypeId].AttributeTypes.Values)
            {
                object value;
                nvdb.FeatureData parent;
                if (0 != attributeType.AssociatedFeatureTypeId && affiliationType == QuadriAttributeType.AffiliationOf(attributeType)
                    && feature.Attributes.TryGetValue(attributeType.Id, out value) && value is int && project.Features.TryGetValue((int)value, out parent))
                {
                    parents.Add(parent);
                }
            }
            return QuadriFeatureSet.Create(Model, Project, parents);
        }

        /// <summary>
        /// The net elements of the project that were made from the feature (e.g. the reference link of a road's centre
        /// line).
        /// </summary>
        public QuadriNetElementSet GetConnectedNetElements()
        {
            int featureId = FeatureId;
            List<nvdb.NetElementData> netElements = new List<nvdb.NetElementData>();
            foreach (nvdb.NetElementData netElement in Project.NativeData.NetElements.Values)
            {
                if (netElement.FeatureId == featureId)
                {
                    netElements.Add(netElement);
                }
            }
            return QuadriNetElementSet.Create(Model, Project, netElements);
        }

        /// <summary>
        /// True when the feature is located on the network by at least one locational attribute.
        /// </summary>
        public bool HasLocationalAttributes()
        {
            return NativeFeature.LocationalAttributes.Count > 0;
        }

        /// <summary>
        /// Address of the native feature set that holds this feature.
        /// </summary>
        public unsafe IntPtr GetFeatureSetPtr()
        {
            return (IntPtr)EnsureNativeFeatureSet();
        }

        /// <summary>
        /// The native feature set that holds this feature: its own set's, or a set of this feature alone.
        /// </summary>
        internal unsafe nvdb.FeatureSet* EnsureNativeFeatureSet()
        {
            EnsureNotDisposed();
            if (null == m_QuadriFeatureSet)
            {
                m_QuadriFeatureSet = QuadriFeatureSet.Create(Model, Project, new nvdb.FeatureData[] { NativeFeature });
                m_OwnsFeatureSet = true;
            }
            return m_QuadriFeatureSet.NativeFeatureSet;
        }

        /// <summary>
        /// True when the feature is in the result of <paramref name="featureQuery"/>.
        /// </summary>
        private unsafe bool IsInFeatureQuery(nvdb.FeatureSet* featureSet, QuadriFeatureQuery featureQuery)
        {
            return null != featureQuery && featureQuery.Matches(this);
        }

        /// <summary>
        /// True when the feature belongs to one of the task definitions chosen in <paramref name="selection"/>.
        /// </summary>
        private unsafe bool IsInQuadriSelection(nvdb.FeatureSet* featureSet, QuadriSelection selection)
        {
            nvdb.FeatureData feature = NativeFeature;
            foreach (int taskDefinitionId in selection.ChoosenTaskDefinitionIds)
            {
                if (feature.TaskIds.Contains(taskDefinitionId))
                {
                    return true;
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed())
            {
                if (null != m_QuadriAttributeSet)
                {
                    m_QuadriAttributeSet.Dispose();
                    m_QuadriAttributeSet = null;
                }
                if (null != m_QuadriSpatialAttributeSet)
                {
                    m_QuadriSpatialAttributeSet.Dispose();
                    m_QuadriSpatialAttributeSet = null;
                }
                if (null != m_QuadriLocationalAttributeSet)
                {
                    m_QuadriLocationalAttributeSet.Dispose();
                    m_QuadriLocationalAttributeSet = null;
                }
                if (m_OwnsFeatureSet && null != m_QuadriFeatureSet)
                {
                    m_QuadriFeatureSet.Dispose();
                }
                m_QuadriFeatureSet = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Data members

        /// <summary>
        /// The set this feature was read from (set by the set), or the set made for it alone.
        /// </summary>
        internal QuadriFeatureSet m_QuadriFeatureSet;
        private bool m_OwnsFeatureSet;

        #endregion
    }
}
