/*
 * Makes a sort of grid entries stable: ties under the wrapped comparer are broken by each entry's
 * index from before sorting, so equal entries keep their original order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PriveLiaClassLibrary.RockSupport
{
    internal class StableEntryComparer : IComparer<GridEntry>
    {
        private Dictionary<GridEntry, int> m_InitialIndices;
        private IComparer m_ActualEntryComparer;

        public StableEntryComparer(Dictionary<GridEntry, int> initialIndices, IComparer actualEntryComparer)
        {
            m_InitialIndices = initialIndices;
            m_ActualEntryComparer = actualEntryComparer;
        }

        public int Compare(GridEntry x, GridEntry y)
        {
            if ((object)x == (object)y) return 0;
            int result = m_ActualEntryComparer.Compare(x, y);
            if (result != 0) return result;
            // Both entries must be keys in the index map, or the lookup throws
            // KeyNotFoundException.
            return m_InitialIndices[x].CompareTo(m_InitialIndices[y]);
        }
    }
}
