// Stand-in for the native model engine (nvdb): one locational attribute (extent) of a feature or reference link part.

namespace nvdb
{
    using System.Collections.Generic;

    /// <summary>
    /// A locational attribute: its type and kind, the net element it lies on (for a point or line extent, and the
    /// node for a node or turn extent), its start and end positions along the element (0 to 1; a point extent uses
    /// Start), its direction and side, the entry and exit sections of a turn (net element, start, end), and the
    /// extents a list extent holds.
    /// </summary>
    public sealed class LocationalAttributeData
    {
        public int TypeId;
        public ExtentType ExtentType;
        public int NetElementId;
        public double Start;
        public double End;
        public int Direction;
        public int SidePosition;
        /// <summary>The lane of a line or point extent, as text, and the lanes it lies in.</summary>
        public string Lane = string.Empty;
        public List<string> Lanes = new List<string>();
        public int EntryNetElementId;
        public double EntryStart;
        public double EntryEnd;
        public int ExitNetElementId;
        public double ExitStart;
        public double ExitEnd;
        public readonly List<LocationalAttributeData> Items = new List<LocationalAttributeData>();
    }
}
