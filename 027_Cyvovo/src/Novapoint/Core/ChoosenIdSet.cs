using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using NativeLayouts;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Event arguments for the Changed event of an id set.
    /// </summary>
    public class IdSetChangedEventArgs : EventArgs
    {
        private IdSetChangeFlags changes;

        /// <summary>
        /// Construct a new instance with the specified changes
        /// </summary>
        /// <param name="changes">Changes that occured</param>
        public IdSetChangedEventArgs(IdSetChangeFlags changes)
        {
            Changes = changes;
        }

        /// <summary>
        /// Construct a new instance with no changes
        /// </summary>
        public IdSetChangedEventArgs()
        {
            Changes = IdSetChangeFlags.None;
        }

        /// <summary>
        /// Gets or sets the changes that occured
        /// </summary>
        public IdSetChangeFlags Changes
        {
            get { return changes; }
            set { changes = value; }
        }
    }

    /// <summary>
    /// An IdSet stores a set of ids. The IdSet can raise an event when it has been changed.
    /// </summary>
    public sealed class ChoosenIdSet : ICollection<int>
    {
        List<int> m_IdList;
        int m_UpdateCount;
        IdSetChangeFlags m_CurrentChanges;

        #region Constructors

        internal unsafe ChoosenIdSet(NativeLinkNode* initialIdSet)
        {
            // The capacity comes from the native size cast to int, and the list is sorted
            // afterwards because the native order is not relied on.
            m_IdList = new List<int>((int)initialIdSet->size());

            for (ulong i = 0; i < initialIdSet->size(); i++)
            {
                int* item = initialIdSet->at(i);

                m_IdList.Add(*item);
            }

            // Every lookup uses binary search, so the list must stay sorted ascending.
            m_IdList.Sort();
        }

        /// <summary>
        /// Construct a new instance of the ChoosenIdSet class.
        /// </summary>
        public ChoosenIdSet()
        {
            m_IdList = new List<int>();
        }

        /// <summary>
        /// Construct a new instance of the ChoosenIdSet class.
        /// </summary>
        /// <param name="initialIdSet">Initial id set.</param>
        public ChoosenIdSet(IEnumerable<int> initialIdSet)
        {
            // The input is sorted but not deduplicated, so repeated ids stay in the list.
            m_IdList = new List<int>(initialIdSet);
            m_IdList.Sort();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Lock the IdSet and stop notifications of changes. This is usefull if several changes has to be applied. 
        /// For every call to BeginUpdate there should be a call to EndUpdate.
        /// </summary>
        /// <seealso cref="EndUpdate"/>
        public void BeginUpdate()
        {
            // Calls nest; events are held until the count falls back to zero.
            m_UpdateCount++;
        }

        /// <summary>
        /// Unlocks the IdSet which was locked in a previois call to BeginUpdate. Depending on the changes during
        /// the lock the Changed event might be raised after a call to EndUpdate.
        /// </summary>
        /// <seealso cref="BeginUpdate"/>
        public void EndUpdate()
        {
            int currentCount = m_UpdateCount;

            if (currentCount > 0)
            {
                int newCount = currentCount - 1;

                m_UpdateCount = newCount;
                // Changes collected during the update are raised only once, by the outermost
                // EndUpdate.
                if (0 == newCount)
                {
                    IdSetChangeFlags changes = m_CurrentChanges;
                    if (IdSetChangeFlags.None != changes)
                    {
                        NotifyChange(changes);
                        // The pending flags are cleared only after handlers run, so a handler that
                        // changes the set during the event adds to flags that are then wiped.
                        m_CurrentChanges = IdSetChangeFlags.None;
                    }
                }
            }
            else
            {
                throw new InvalidOperationException("EndUpdate called without a prior call to BeginUpdate");
            }
        }

        /// <summary>
        /// Assign the contents of another IdSet to this one.
        /// </summary>
        /// <param name="source">Source to read data from.</param>
        public void Assign(ChoosenIdSet source)
        {
            if (null == source)
                throw new ArgumentNullException("source");

            // The update wrapper means the IdSet flag set here is raised through EndUpdate at most
            // once, even when a caller already holds an update.
            BeginUpdate();
            try
            {
                // Equal contents raise no event.
                if (false == EqualSet(source))
                {
                    m_IdList.Clear();
                    m_IdList.AddRange(source.m_IdList);

                    NotifyChange(IdSetChangeFlags.IdSet);
                }
            }
            finally
            {
                EndUpdate();
            }
        }
        #endregion

        #region ICollection<int> Members

        /// <summary>
        /// Gets the number of IDs in the IdSet.
        /// </summary>
        public int Count
        {
            get { return m_IdList.Count; }
        }

        /// <summary>
        /// Gets a boolean indicating if the IdSet is read-only. It will always return false since an IdSet
        /// is always read-write.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Adds a specified ID to the IdSet if it isn't already a part of it.
        /// </summary>
        /// <param name="id"></param>
        public void Add(int id)
        {
            int index = m_IdList.BinarySearch(id);
            if (index < 0)
            {
                // A negative BinarySearch result is the bitwise complement of the insert point, so
                // ~index keeps the list sorted; for example [2,5] with 4 gives -2 and inserts at
                // 1.
                m_IdList.Insert(~index, id);
                NotifyChange(IdSetChangeFlags.IdSet);
            }
        }

        /// <summary>
        /// Add all IDs in a collection of ints to the IdSet.
        /// </summary>
        /// <param name="idCollection"></param>
        public void AddRange(IEnumerable<int> idCollection)
        {
            if (null == idCollection)
                throw new ArgumentNullException("idCollection");

            // Unlike Assign there is no try/finally here, so an exception from the enumeration
            // leaves the set locked and its events held.
            BeginUpdate();
            foreach (int id in idCollection)
            {
                Add(id);
            }

            EndUpdate();
        }

        /// <summary>
        /// Clear the IdSet, removing all IDs.
        /// </summary>
        public void Clear()
        {
            // Clearing an empty set raises no event.
            if (m_IdList.Count > 0)
            {
                m_IdList.Clear();

                NotifyChange(IdSetChangeFlags.IdSet);
            }
        }

        /// <summary>
        /// Determines if a supplied ID is a part of the IdSet.
        /// </summary>
        /// <param name="id">The value to check.</param>
        /// <returns></returns>
        public bool Contains(int id)
        {
            return m_IdList.BinarySearch(id) >= 0;
        }

        /// <summary>
        /// Determines if any of the supplied IDs are a part of the IdSet.
        /// </summary>
        /// <param name="idCollection">The values to check.</param>
        /// <returns></returns>
        public bool ContainsAny(IEnumerable<int> idCollection)
        {
            foreach (int id in idCollection)
            {
                if (Contains(id))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Copies all IDs from the IdSet to an array.
        /// </summary>
        /// <param name="array">Destination, must be initialized with sufficient space.</param>
        /// <param name="arrayIndex">Offset in the destination to start at.</param>
        public void CopyTo(int[] array, int arrayIndex)
        {
            m_IdList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes a specified ID from the set.
        /// </summary>
        /// <param name="id">The value to remove.</param>
        /// <returns></returns>
        public bool Remove(int id)
        {
            int index = m_IdList.BinarySearch(id);
            if (index >= 0)
            {
                m_IdList.RemoveAt(index);
                NotifyChange(IdSetChangeFlags.IdSet);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get an IEnumerator to enumerate the IDs in the IdSet.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<int> GetEnumerator()
        {
            return m_IdList.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Check for equality.
        /// </summary>
        /// <param name="obj">Object to check for.</param>
        /// <returns>True if all elements in the idsets are equal.</returns>
        public override sealed bool Equals(object obj)
        {
            // Equals is overridden but GetHashCode is not, so sets that compare equal may hash
            // differently in dictionaries.
            ChoosenIdSet set = obj as ChoosenIdSet;
            if (null == set)
                return false;

            return EqualSet(set);
        }

        #region Events

        /// <summary>
        /// Indicates that the IdSet has been changed.
        /// </summary>
        public event EventHandler<IdSetChangedEventArgs> Changed;

        #endregion

        #region Private Methods

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_IdList.GetEnumerator();
        }

        private void OnChanged(IdSetChangedEventArgs e)
        {
            if (null != Changed)
            {
                Changed(this, e);
            }
        }

        private void NotifyChange(IdSetChangeFlags changes)
        {
            if (m_UpdateCount > 0)
            {
                // Flags are combined with OR, so many changes during an update merge into one
                // event.
                m_CurrentChanges |= changes;
            }
            else
            {
                OnChanged(new IdSetChangedEventArgs(changes));
            }
        }

        private bool EqualSet(ChoosenIdSet other)
        {
            if (Count != other.Count)
                return false;

            // Comparing position by position works only because both lists are sorted.
            for (int i = 0; i < Count; i++)
            {
                if (m_IdList[i] != other.m_IdList[i])
                    return false;
            }

            return true;
        }
        #endregion
    }
}
