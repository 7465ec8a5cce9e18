using System.Collections.Generic;

namespace Cyvovo.Core.Collections 
{
    /// <summary>
    /// Observable Collection that allows sorting at desired time
    /// </summary>
    /// <typeparam name="T">T must implement the IComparable interface </typeparam>
    internal class SortableObservableCollection<T> : ObservableCollection<T>  
    {

        /// <summary>
        /// Comparer&lt;T&gt;.Default fails at compare time when T is not comparable.
        /// </summary>
        public void Sort()
        {
            Sort(Comparer<T>.Default);
        }

        public void Sort(IComparer<T> comparer)
        {
            // This is an insertion sort through the indexer, so each shift goes through SetItem
            // and raises a Replace pair of events. It is stable and takes time quadratic in Count.
            for (int i = 1; i < Count; i++)
            {
                T t = this[i];
                int j = i;
                while ((j > 0) && (comparer.Compare(this[j - 1], t) > 0))
                {
                    this[j] = this[j - 1];
                    j = j - 1;
                }
                this[j] = t;
            }
        }
    }
}
