using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    /// <summary>
    /// The sequence tests the segment editor reads its selections and segment lists with.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True when the sequence holds no item.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> items)
        {
            return !items.Any();
        }

        /// <summary>
        /// The last item of the sequence, or the default (null) when it holds none.
        /// </summary>
        public static T LastItem<T>(this IEnumerable<T> items)
        {
            return items.LastOrDefault();
        }
    }
}
