/*
 * Holds small helpers shared by the grid code. The undo helpers pass an operation name to the
 * model's undo recording. SortNatural orders strings so that runs of digits compare by their
 * numeric value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyvovo.Novapoint.Core.UI.Grid
{
    internal static class Utilities
    {
        /// <summary>
        /// Must be paired with EndRecordChangesForUndo on the same model around the changes.
        /// </summary>
        public static void BeginRecordChangesForUndo(string operationName, QuadriModel model)
        {
            model.UndoBeginRecordChanges(operationName);
        }

        public static void EndRecordChangesForUndo(QuadriModel model)
        {
            model.UndoEndRecordChanges();
        }

        private static IEnumerable<T> OrderByNatural<T>(IEnumerable<T> source, Func<T, string> selector)
        {
            // Finds the longest run of digits across all items. If no item has digits, the maximum
            // is null and becomes 0.
            var max = source.SelectMany(i => Regex.Matches(selector(i), @"\d+").Cast<Match>().Select(m => (int?)m.Value.Length)).Max() ?? 0;
            // Pads each digit run with leading zeros to that length before an ordinary string
            // comparison. With "L2" and "L10", the maximum is 2, so "L02" sorts before "L10".
            return source.OrderBy(i => Regex.Replace(selector(i), @"\d+", m => m.Value.PadLeft(max, '0')));
        }

        /// <summary>
        /// Returns a new sorted list and leaves the source list unchanged.
        /// </summary>
        public static List<string> SortNatural(this List<string> source)
        {
            return (from x in OrderByNatural(source, str => str)
                    select x).ToList();
        }
    }
}
