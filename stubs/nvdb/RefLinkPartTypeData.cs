// Stand-in for the native model engine (nvdb): a reference link part type of a type registry.

namespace nvdb
{
    using System.Collections.Generic;

    /// <summary>
    /// A reference link part type: its id and name, the kind of part it is (main, detailed, connection, ...), and
    /// the attribute types its parts hold.
    /// </summary>
    public sealed class RefLinkPartTypeData
    {
        public int Id;
        public string Name = string.Empty;
        public int PartKind;
        public readonly SortedDictionary<int, AttributeTypeData> AttributeTypes = new SortedDictionary<int, AttributeTypeData>();
    }
}
