// Stand-in for Brimeto TrimBim: PropertySet (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System.Collections.Generic;

namespace Brimeto.Technology.TrimBim.Builder
{
    /// <summary>
    /// A named set of values and the entities bound to it.
    /// </summary>
    internal class PropertySet
    {
        public string Name;
        public readonly List<KeyValuePair<string, string>> Values = new List<KeyValuePair<string, string>>();
        public readonly List<EntityHandle> Entities = new List<EntityHandle>();
    }
}
