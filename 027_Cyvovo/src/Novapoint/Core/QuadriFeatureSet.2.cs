#nullable disable annotations

using System;
using System.Collections.Generic;
using log4net;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriFeatureSet: a set of features of a project on the engine's feature set, with the features
    /// read by position or id, made, deleted and validated.
    /// </summary>
    public partial class QuadriFeatureSet : IEnumerable<QuadriFeatureItem>
    {
        #region Constructors

        internal unsafe QuadriFeatureSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.FeatureSet* featureSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)featureSet)
        {
            m_FeatureSet = featureSet;
            m_Items = new Dictionary<int, QuadriFeatureItem>();
            m_TotalNumberOfFeatureSets++;
        }

        /// <summary>
        /// A new set of <paramref name="features"/> of <paramref name="project"/>, with a pool of its own.
        /// </summary>
        internal static unsafe QuadriFeatureSet Create(QuadriModel quadriModel, QuadriProjectBase project, IEnumerable<nvdb.FeatureData> features)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            nvdb.FeatureSetData data = new nvdb.FeatureSetData(project.NativeData, features);
            return new QuadriFeatureSet(quadriModel, project, objectPool, nvdb.ObjectPool.Allocate<nvdb.FeatureSet>(objectPool, data));
        }

        #endregion

        #region Properties

        /// <summary>
        /// The box around the geometry of the features.
        /// </summary>
        public override BoundingBox3D BoundingBox
        {
            get
            {
                EnsureNotDisposed();
                BoundingBox3D box = null;
                for (int i = 0; i < Count; i++)
                {
                    BoundingBox3D itemBox = GetItemFromIndex(i).BoundingBox;
                    if (null != itemBox && itemBox.IsValid)
                    {
                        box = null == box ? itemBox : box + itemBox;
                    }
                }
                return box;
            }
        }

        private unsafe nvdb.FeatureSetData NativeData
        {
            get
            {
                EnsureNotDisposed();
                return nvdb.NativeStore.Get<nvdb.FeatureSetData>(m_FeatureSet);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The feature at <paramref name="index"/>.
        /// </summary>
        public new QuadriFeatureItem GetItem(int index)
        {
            return GetItemFromIndex(index);
        }

        /// <summary>
        /// The feature at <paramref name="index"/>.
        /// </summary>
        public QuadriFeatureItem GetItemFromIndex(int index)
        {
            nvdb.FeatureSetData data = NativeData;
            if (index < 0 || index >= data.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return GetWrapper(data[index].Id);
        }

        /// <summary>
        /// The feature of the set with <paramref name="featureId"/>, or null when the set does not hold it.
        /// </summary>
        public QuadriFeatureItem GetItemFromID(int featureId)
        {
            foreach (nvdb.FeatureData feature in NativeData)
            {
                if (feature.Id == featureId)
                {
                    return GetWrapper(featureId);
                }
            }
            return null;
        }

        /// <summary>
        /// The features of the set, in the set's order.
        /// </summary>
        public IEnumerator<QuadriFeatureItem> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
            {
                yield return GetItemFromIndex(i);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The net elements of the project that were made from features of the set.
        /// </summary>
        public QuadriNetElementSet GetAllConnectedNetElements()
        {
            nvdb.FeatureSetData data = NativeData;
            HashSet<int> featureIds = new HashSet<int>(GetFeaturesIdList());
            List<nvdb.NetElementData> netElements = new List<nvdb.NetElementData>();
            foreach (nvdb.NetElementData netElement in data.Project.NetElements.Values)
            {
                if (featureIds.Contains(netElement.FeatureId))
                {
                    netElements.Add(netElement);
                }
            }
            return QuadriNetElementSet.Create(Model, Project, netElements);
        }

        /// <summary>
        /// The ids of the features of the set that have geometry none of whose points lies in <paramref name="window"/>.
        /// </summary>
        public List<int> FindFeatureIdsOutsideWindow(BoundingBox2D window)
        {
            List<int> ids = new List<int>();
            foreach (nvdb.FeatureData feature in NativeData)
            {
                bool hasPoints = false;
                bool inside = false;
                foreach (object value in feature.Attributes.Values)
                {
                    double[][][] geometry = value as double[][][];
                    if (null != geometry)
                    {
                        foreach (double[][] part in geometry)
                        {
                            hasPoints |= part.Length > 0;
                            inside |= Array.Exists(part, point => QuadriNetElementSet.IsInWindow(point, window));
                        }
                    }
                }
                if (hasPoints && !inside)
                {
                    ids.Add(feature.Id);
                }
            }
            return ids;
        }

        /// <summary>
        /// Marks the features of the set changed since they were saved (so that the model saves them), or unchanged.
        /// </summary>
        public void SetDirty(bool dirty)
        {
            foreach (nvdb.FeatureData feature in NativeData)
            {
                feature.IsDirty = dirty;
            }
        }

        /// <summary>
        /// The number of bytes each feature of the set takes in the model's file, in the set's order.
        /// </summary>
        public List<ulong> GetAllStreamSizes()
        {
            return NativeData.ConvertAll<ulong>(nvdb.ProjectData.GetStreamSize);
        }

        /// <summary>
        /// The ids of the features of the set, in the set's order.
        /// </summary>
        public List<int> GetFeaturesIdList()
        {
            List<int> ids = new List<int>();
            foreach (nvdb.FeatureData feature in NativeData)
            {
                ids.Add(feature.Id);
            }
            return ids;
        }

        /// <summary>
        /// Adds a feature of the same project to the set.
        /// </summary>
        public override void AddItem(IObjectBase objectItem)
        {
            QuadriFeatureItem feature = objectItem as QuadriFeatureItem;
            if (null == feature)
            {
                throw new ArgumentException("Only features can be added to a feature set", "objectItem");
            }
            nvdb.FeatureSetData data = NativeData;
            if (null == GetItemFromID(feature.FeatureId))
            {
                data.Add(data.Project.Features[feature.FeatureId]);
            }
        }

        /// <summary>
        /// Adds a feature of the set's project to the set.
        /// </summary>
        internal void AddFeature(nvdb.FeatureData feature)
        {
            NativeData.Add(feature);
        }

        public override bool ContainsItem(IObjectBase objectItem)
        {
            EnsureNotDisposed();
            if (objectItem == null)
            {
                throw new ArgumentNullException("objectItem");
            }
            QuadriFeatureItem feature = objectItem as QuadriFeatureItem;
            return null != feature && (object)feature.Model == (object)Model && null != GetItemFromID(feature.FeatureId);
        }

        /// <summary>
        /// Makes a new feature of <paramref name="featureTypeId"/> in the project and adds it to the set.
        /// </summary>
        public QuadriFeatureItem CreateNewFeature(int featureTypeId, bool isTemporary)
        {
            nvdb.FeatureSetData data = NativeData;
            if (null == data.Project.TypeRegistry || !data.Project.TypeRegistry.FeatureTypes.ContainsKey(featureTypeId))
            {
                throw new QuadriModelException((uint)ErrorCode.InvalidFeatureTypeId, ErrorMessages.ERROR_INVALID_FEATURE_TYPE_ID);
            }

            nvdb.FeatureData feature = data.Project.CreateFeature(featureTypeId);
            data.Add(feature);
            QuadriFeatureItem item = GetWrapper(feature.Id);
            if (null != Model)
            {
                Model.NotifyObjectAdded(item, isTemporary);
            }
            return item;
        }

        /// <summary>
        /// The features of the set that stand for themselves, in a set of their own, leaving out proxies (features
        /// standing in for features of another model). The engine keeps no proxy features, so these are all of the set's.
        /// </summary>
        public QuadriFeatureSet GetNonProxyFeatures()
        {
            EnsureNotDisposed();
            QuadriFeatureSet features = ((QuadriProjectBase)Project).GetEmptyFeatureSet();
            for (int i = 0; i < Count; i++)
            {
                features.AddItem(GetItem(i));
            }
            return features;
        }

        /// <summary>
        /// Makes a new feature in the project that is a copy of <paramref name="source"/> (its name, attribute values,
        /// geometry and locations) and adds it to the set.
        /// </summary>
        public QuadriFeatureItem CreateFeatureCopy(QuadriFeatureItem source)
        {
            return CreateFeatureCopy(source, false);
        }

        /// <summary>
        /// As CreateFeatureCopy above; with <paramref name="asNewVersion"/> the copy is a new version of the same
        /// feature (it keeps the feature's lasting id).
        /// </summary>
        public QuadriFeatureItem CreateFeatureCopy(QuadriFeatureItem source, bool asNewVersion)
        {
            if (null == source)
            {
                throw new ArgumentNullException("source");
            }

            nvdb.ProjectData sourceProject = source.Project.NativeData;
            nvdb.FeatureData from = sourceProject.Features[source.FeatureId];
            QuadriFeatureItem item = CreateNewFeature(from.FeatureTypeId, false);
            nvdb.FeatureData copy = NativeData.Project.Features[item.FeatureId];
            copy.Name = from.Name;
            if (asNewVersion)
            {
                copy.Guid = from.Guid;
            }
            foreach (KeyValuePair<int, object> attribute in from.Attributes)
            {
                copy.Attributes[attribute.Key] = QuadriModel.CopyValue(attribute.Value);
            }
            using (QuadriNetElementIdList sameNetElements = new QuadriNetElementIdList())
            {
                sameNetElements.AddRange(sourceProject.NetElements.Keys);
                QuadriModel.CopyLocationalAttributes(from.LocationalAttributes, copy.LocationalAttributes, sameNetElements);
            }
            return item;
        }

        public QuadriFeatureItem CreateNewFeature(QuadriFeatureTypeItem featureType, bool isTemporary)
        {
            if (null == featureType)
            {
                throw new ArgumentNullException("featureType");
            }
            return CreateNewFeature(featureType.FeatureTypeId, isTemporary);
        }

        /// <summary>
        /// Deletes the feature of <paramref name="featureId"/> from the project, if the set holds it.
        /// </summary>
        public bool DeleteFeatureById(int featureId)
        {
            nvdb.FeatureSetData data = NativeData;
            int index = data.FindIndex(f => f.Id == featureId);
            if (index < 0)
            {
                return false;
            }

            QuadriFeatureItem item = GetWrapper(featureId);
            data.Project.DeletedFeatures[featureId] = data[index];
            data.RemoveAt(index);
            data.Project.Features.Remove(featureId);
            data.Project.DeletedFeatureIds.Add(featureId);
            m_Items.Remove(featureId);
            if (null != Model)
            {
                Model.NotifyObjectRemoved(item, false);
            }
            return true;
        }

        /// <summary>
        /// Deletes every feature of the set from the project.
        /// </summary>
        public void DeleteFeatures()
        {
            foreach (int featureId in GetFeaturesIdList())
            {
                DeleteFeatureById(featureId);
            }
        }

        /// <summary>
        /// True when a feature of the set is read-only (or, with <paramref name="ignoreServerState"/>, read-only for
        /// another reason than its server state).
        /// </summary>
        public bool ContainsAnyReadOnlyFeature(bool ignoreServerState)
        {
            for (int i = 0; i < Count; i++)
            {
                QuadriFeatureItem item = GetItemFromIndex(i);
                if (ignoreServerState ? item.FeatureType.IsDerived : item.ReadOnly)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Locks every feature of the set read-only (the result of a read-only task), or releases the lock.
        /// </summary>
        public void DebugSetReadOnly(bool readOnly)
        {
            foreach (nvdb.FeatureData feature in NativeData)
            {
                feature.IsReadOnly = readOnly;
            }
        }

        /// <summary>
        /// Checks the features against their types: every attribute must belong to the feature's type. With
        /// <paramref name="dirtyOnly"/> only changed features are checked; with <paramref name="updateFlags"/> the
        /// incomplete flag of each checked feature is set from the result. Returns true when all are valid.
        /// </summary>
        public bool ValidateFeatures(bool dirtyOnly, bool updateFlags, bool includeReadOnly, out bool foundFatal)
        {
            List<ValidationResult> results = new List<ValidationResult>();
            bool valid = ValidateFeatures(dirtyOnly, updateFlags, includeReadOnly, results, out foundFatal);
            m_LastValidationResults = results;
            return valid;
        }

        /// <summary>
        /// Checks the features as <see cref="ValidateFeatures(bool, bool, bool, out bool)"/> does; each fault found is
        /// added to <paramref name="results"/> when given: a feature of a type the catalogue does not hold as an error
        /// (it is fatal), an attribute its type does not hold as a warning.
        /// </summary>
        internal bool ValidateFeatures(bool dirtyOnly, bool updateFlags, bool includeReadOnly, List<ValidationResult> results, out bool foundFatal)
        {
            foundFatal = false;
            bool valid = true;
            nvdb.FeatureSetData data = NativeData;
            foreach (nvdb.FeatureData feature in data)
            {
                if ((dirtyOnly && !feature.IsDirty) || (!includeReadOnly && GetWrapper(feature.Id).ReadOnly))
                {
                    continue;
                }

                nvdb.FeatureTypeData featureType;
                bool featureValid = data.Project.TypeRegistry.FeatureTypes.TryGetValue(feature.FeatureTypeId, out featureType);
                if (!featureValid)
                {
                    foundFatal = true;
                    if (null != results)
                    {
                        results.Add(new ValidationResult(Model, ValidationResult.MessageLevelEnum.Error, (int)ErrorCode.InvalidFeatureTypeId,
                            string.Format("The feature type {0} is not in the feature catalogue", feature.FeatureTypeId), feature.Id, feature.FeatureTypeId, 0));
                    }
                }
                else
                {
                    foreach (int attributeTypeId in feature.Attributes.Keys)
                    {
                        if (!featureType.AttributeTypes.ContainsKey(attributeTypeId))
                        {
                            featureValid = false;
                            if (null != results)
                            {
                                results.Add(new ValidationResult(Model, ValidationResult.MessageLevelEnum.Warning, (int)ErrorCode.InvalidAttribute,
                                    string.Format("The attribute type {0} is not one of the feature type's", attributeTypeId), feature.Id, feature.FeatureTypeId, attributeTypeId));
                            }
                        }
                    }
                }

                if (updateFlags)
                {
                    feature.IsIncomplete = !featureValid;
                }
                valid &= featureValid;
            }
            return valid;
        }

        /// <summary>
        /// The one wrapper of the feature <paramref name="featureId"/> in this set.
        /// </summary>
        private QuadriFeatureItem GetWrapper(int featureId)
        {
            QuadriFeatureItem item;
            if (!m_Items.TryGetValue(featureId, out item))
            {
                item = new QuadriFeatureItem(Model, Project, featureId, false);
                item.m_QuadriFeatureSet = this;
                m_Items.Add(featureId, item);
            }
            return item;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed())
            {
                foreach (QuadriFeatureItem item in m_Items.Values)
                {
                    item.Dispose();
                }
                m_Items.Clear();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Data members

        private static ILog m_Log;
        private static int m_TotalNumberOfFeatureSets;
        private unsafe nvdb.FeatureSet* m_FeatureSet;
        private readonly Dictionary<int, QuadriFeatureItem> m_Items;

        #endregion
    }
}
