#nullable disable annotations

using System;
using System.Collections.Generic;
using log4net;
using SysGen = System.Collections.Generic;
using SysColl = System.Collections.ObjectModel;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    public partial class QuadriFeatureTypeItem : QuadriBaseObjectItem
    {
        #region private member methods

        private class Comparer : IEqualityComparer<QuadriFeatureTypeItem>
        {
            #region IEqualityComparer<QuadriFeature> Members

            public virtual Boolean Equals(QuadriFeatureTypeItem x, QuadriFeatureTypeItem y)
            {
                // x must not be null; a null first argument throws instead of comparing.
                return x.Equals(y);
            }

            public virtual Int32 GetHashCode(QuadriFeatureTypeItem obj)
            {
                return obj.GetHashCode();
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Identity (or number) of the FeatureType
        /// </summary>
        public Int32 FeatureTypeId
        {
            get
            {
                EnsureNotDisposed();
                return m_FeatureTypeId;
            }
        }

        ///<summary>
        /// Returns the number of instances for this feature type.
        /// That is the number of stored features in memory. (Could be more features in file.)
        /// Note. The GetQuadriFeatures() methods will always be conservative. (That is returning more rather
        /// then less.) If the stored number of features matches the query, all features for this feature
        /// type will be returned. To get a more precice count of how many features that will be returned
        /// use the InstanceCountInside property instead.
        ///</summary>
        public UInt32 InstanceCount
        {
            get
            {
                // The count covers features in memory only and can be lower than the number stored
                // in the file.
                return GetNumOfInstancesInMemory(false);
            }
        }

        /// <summary>
        /// Exact count of how many instances of this type are stored inside the bounding box of the model.
        ///</summary>
        public UInt32 InstanceCountInside
        {
            get
            {
                return GetNumOfInstancesInMemory(true);
            }
        }

        /// <summary>
        /// All the groups this QuadriFeatureTypeDefinition belongs to.
        /// </summary>
        public SysColl.ReadOnlyCollection<QuadriFeatureTypeGroup> Groups
        {
            get
            {
                EnsureNotDisposed();
                // A null result is not cached, so the lookup is tried again on every access until
                // it succeeds.
                if (null == m_Groups)
                {
                    // Retrive the groups only once for each instance and save the
                    // list for future use.
                    QuadriFeatureTypeSet set = m_QuadriFeatureTypeSet;
                    // The feature type set's index is preferred; the project groups are only a
                    // fallback when there is no index.
                    if (null != set && null != set.FeatureTypeIndex)
                    {
                        m_Groups = m_QuadriFeatureTypeSet.FeatureTypeIndex.
                            FeatureTypeGroups.GetGroupsOfFeatureType(m_FeatureTypeId);
                    }
                    else if (null != (object)Model && null != Project)
                    {
                        m_Groups = Project.FeatureTypeGroups.
                            GetGroupsOfFeatureType(m_FeatureTypeId);
                    }
                }
                return m_Groups;   
            }
        }
        #region override methods inherited from other base class

        /// <summary>
        /// Gets the bounding box for all features of this type.
        /// </summary>
        public override BoundingBox3D BoundingBox
        {
            get
            {
                if (!IsDisposed() && null != (object)Model)
                {
                    // A temporary feature set is created only to read its bounds and is disposed
                    // straight away.
                    QuadriFeatureSet features = Project.GetFeaturesByType(m_FeatureTypeId, true);
                    if (null != features)
                    {
                        BoundingBox3D boundingBox = features.BoundingBox;
                        features.Dispose();
                        return boundingBox;
                    }
                }

                // Null is returned when the item is disposed, has no model, or no features of this
                // type are found.
                return null;
            }
        }

        public override String ToString()
        {
            if (IsDisposed())
            {
                return base.ToString();
            }

            return Name;
        }

        #endregion

        #region Public static member methods

        public static IEqualityComparer<QuadriFeatureTypeItem> GetDefaultComparer()
        {
            return new Comparer();
        }

        #endregion
        #region Implementation of IItemBase

        #region override methods of QuadriBaseObjectItem() class

        /// <summary>
        /// Determines whether or not the item is part of the result for the supplied query.
        /// In this class the supplied query must be of the type QuadriFeatureTypeQuery. If this
        /// is not the case False will returned.
        /// </summary>
        /// <param name="query">Query used for the check.</param>
        /// <returns>True if inside query, otherwise false.</returns>
        public override Boolean IsInsideQuery(IQuery query)
        {
            if (IsDisposed())
            {
                return false;
            }

            var q = query;
            QuadriSubModelQuery quadriSubModelQuery = query as QuadriSubModelQuery;
            if (null != quadriSubModelQuery)
            {
                // A sub-model query is unwrapped so the check runs against the query it wraps.
                q = quadriSubModelQuery.WrappedQuery;
            }
            QuadriFeatureTypeQuery featureTypeQuery = q as QuadriFeatureTypeQuery;
            if (null == featureTypeQuery)
            {
                return false;
            }

            // Group id 0 matches every feature type.
            if (featureTypeQuery.FeatureTypeGroupId == 0)
            {
                return true;
            }

            QuadriFeatureTypeGroup group = null;
            if (Project.FeatureTypeGroups.TryGetGroup(featureTypeQuery.FeatureTypeGroupId, out group))
            {
                return group.ContainsFeatureType(m_FeatureTypeId);
            }

            // An unknown group id matches nothing.
            return false;
        }

        /// <summary>
        /// The runtime id is based on both the feature type id and item address.
        /// </summary>
        public override UInt64 RuntimeId
        {
            get
            {
                return ObjectItemUtils.MakeRuntimeId(this, m_FeatureTypeId);
            }
        }

        #region implementation of outstanding abstract methods

        /// <summary>
        /// The hash code for a feature type is the type id.
        /// </summary>
        /// <returns>Hashcode/type id for this item.</returns>
        protected override Int32 GetLocalHashCode()
        {
            return m_FeatureTypeId.GetHashCode();
        }

        /// <summary>
        /// Compare this two items when they refer to the same model and they have
        /// the same item type. Return less then, greater than or equal -1,1 or 0.
        /// In this case we compare the feature type ids.
        /// </summary>
        /// <param name="other">The other item to compare with.</param>
        /// <returns>Less than, greater or equal -1,1,0.</returns>
        protected override Int32 LocalCompareTo(IObjectBase other)
        {
            // The cast is safe because the base only calls this for the same runtime type.
            QuadriFeatureTypeItem otherInternal = (QuadriFeatureTypeItem)other;
            return m_FeatureTypeId.CompareTo(otherInternal.FeatureTypeId);
        }

        /// <summary>
        /// Compare this two items when they refer to the same model and they have
        /// the same item type for equality. In this case we compare the feature type ids.
        /// </summary>
        /// <param name="other">The other item to compare with.</param>
        /// <returns>True if this two items are considered equal, otherwise false.</returns>
        protected override Boolean LocalEquals(IObjectBase other)
        {
            QuadriFeatureTypeItem otherInternal = (QuadriFeatureTypeItem)other;
            return m_FeatureTypeId == otherInternal.FeatureTypeId;
        }

        #endregion

        #endregion
        #endregion

        #region Constructors

        internal QuadriFeatureTypeItem(QuadriModel quadriModel, QuadriProjectBase project,
            Int32 featureTypeId) :
            base(quadriModel, project)
        {
            m_FeatureTypeId = featureTypeId;
            m_QuadriFeatureTypeSet = null;
            m_PhaseAttributeTypeSet = null;
            m_QuadriSpatialAttributeTypeSet = null;
            m_QuadriLocationalAttributeTypeSet = null;
            m_Groups = null;
        }

        #endregion

        #region private member data

        private Int32 m_FeatureTypeId;
        private QuadriAttributeTypeSet m_QuadriAttributeTypeSet;
        private QuadriAttributeTypeSet m_PhaseAttributeTypeSet;
        private QuadriSpatialAttributeTypeSet m_QuadriSpatialAttributeTypeSet;
        private QuadriLocationalAttributeTypeSet m_QuadriLocationalAttributeTypeSet;

        // Memory for all the groups this feature type belongs to when
        // this information is first retrived.
        private SysColl.ReadOnlyCollection<QuadriFeatureTypeGroup> m_Groups;

        private SysGen.List<QuadriEnumValue> m_LegalPhases;

        #endregion

        private static ILog m_Log = LogManager.GetLogger(typeof(QuadriFeatureTypeItem));
    }
}
