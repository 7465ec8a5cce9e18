// Stand-in for Brimeto TrimBim: AlignmentText (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.
using System;
using System.Globalization;
using System.Linq;

namespace Brimeto.Technology.TrimBim.Alignment
{
    /// <summary>
    /// Writes alignment values as text.
    /// </summary>
    internal static class AlignmentText
    {
        public static string Join(string kind, string name, string description, params object[] values)
        {
            return kind + " \"" + name + "\" \"" + description + "\" " + string.Join(" ", values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));
        }
    }
}
