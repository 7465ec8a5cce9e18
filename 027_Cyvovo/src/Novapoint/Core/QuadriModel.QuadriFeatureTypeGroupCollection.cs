#nullable disable annotations

using System;
using System.Collections.Generic;
using SysGen = System.Collections.Generic;
using SysColl = System.Collections.ObjectModel;

namespace Cyvovo.Novapoint.Core
{
    public partial class QuadriFeatureTypeGroupCollection : QuadriBase, IEnumerable<QuadriFeatureTypeGroup>
    {
        #region IEnumerable<QuadriFeatureTypeGroup> Members

        public virtual IEnumerator<QuadriFeatureTypeGroup> GetEnumerator()
        {
            EnsureNotDisposed();
            // Groups are enumerated in ascending group id order because they are kept in a
            // SortedList.
            return m_FeatureTypeGroups.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// The number of groups available.
        /// </summary>
        /// <value>The count.</value>
        public Int32 Count
        {
            get
            {
                EnsureNotDisposed();
                return m_FeatureTypeGroups.Count;
            }
        }

        /// <summary>
        /// List of all the feature type ids that belongs to at least one of the groups in this collection.
        /// </summary>
        /// <value>List of feature type ids.</value>
        public SysGen.ICollection<Int32> AllFeatureTypeIds
        {
            get
            {
                EnsureNotDisposed();
                // This returns a live key view of the map, not a copy, and it stops being usable
                // once the collection is cleaned up.
                return m_FeatureTypeIdToGroupsMap.Keys;
            }
        }

        public QuadriFeatureTypeGroup this[Int32 index]
        {
            get
            {
                EnsureNotDisposed();
                // The index is a position in id order, not a group id; use TryGetGroup to look a
                // group up by id.
                return m_FeatureTypeGroups.Values[index];
            }
        }

        /// <summary>
        /// Detrmines if a group with the supplied id is contained in this collection.
        /// </summary>
        /// <param name="featureTypeGroupId">Id of the group to check for.</param>
        /// <returns>True if contained. Otherwise false.</returns>
        public Boolean Contains(Int32 featureTypeGroupId)
        {
            EnsureNotDisposed();
            return m_FeatureTypeGroups.ContainsKey(featureTypeGroupId);
        }

        /// <summary>
        /// Try to retrive a group with the supplied id.
        /// </summary>
        /// <param name="featureTypeGroupId">Id of the group to try.</param>
        /// <param name="group">Will contail the group when returning true, otherwise null.</param>
        /// <returns>True if group exists. Otherwise false.</returns>
        public Boolean TryGetGroup(Int32 featureTypeGroupId, out QuadriFeatureTypeGroup group)
        {
            EnsureNotDisposed();

            return m_FeatureTypeGroups.TryGetValue(featureTypeGroupId, out group);
        }

        /// <summary>
        /// Return all the groups that a feature type with the supplied id belong to.
        /// </summary>
        /// <param name="featureTypeId">Supplied id of feature type.</param>
        /// <returns>Possibly empty read-only list of matching groups.</returns>
        public SysColl.ReadOnlyCollection<QuadriFeatureTypeGroup> GetGroupsOfFeatureType(Int32 featureTypeId)
        {
            EnsureNotDisposed();
            // The dictionary indexer throws KeyNotFoundException for a feature type that is in no
            // group, so an empty list is not returned in that case.
            return new SysColl.ReadOnlyCollection<QuadriFeatureTypeGroup>(
                m_FeatureTypeIdToGroupsMap[featureTypeId]);
        }

        /// <summary>
        /// All data is owned by the model, so just get rid of all references.
        /// </summary>
        private void Cleanup()
        {
            // The groups belong to the model, so references are only dropped here, never disposed.
            if (!IsDisposed())
            {
                m_FeatureTypeGroups.Clear();
                m_FeatureTypeGroups = null;
                m_FeatureTypeIdToGroupsMap.Clear();
                m_FeatureTypeIdToGroupsMap = null;
            }
        }

        #region dispose private members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                //
                // Dispose all managed objects.
                // Any unmanaged objects will get disposed at the bottom.
                //
                try
                {
                    Cleanup();
                }
                finally
                {
                    // The base dispose runs in finally so native resources are released even if
                    // the cleanup throws.
                    base.Dispose(true);
                }
            }
            else
            {
                //
                // Cleanup any unmanaged objects.
                //
                base.Dispose(false);
            }
        }

        #endregion dispose private members

        #region private member data

        private SysGen.SortedList<Int32, QuadriFeatureTypeGroup> m_FeatureTypeGroups;
        private SysGen.Dictionary<Int32, SysGen.List<QuadriFeatureTypeGroup>> m_FeatureTypeIdToGroupsMap;

        #endregion private member data
    }
}
