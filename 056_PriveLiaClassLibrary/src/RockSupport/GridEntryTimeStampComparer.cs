/*
 * Orders grid entries by ascending Timestamp value, with no reverse option and no null handling.
 */
using System.Collections.Generic;

namespace PriveLiaClassLibrary.RockSupport
{
    internal class GridEntryTimeStampComparer : IComparer<GridEntry>
    {
        public int Compare(GridEntry x, GridEntry y)
        {
            return x.Timestamp.CompareTo(y.Timestamp);
        }
    }
}
