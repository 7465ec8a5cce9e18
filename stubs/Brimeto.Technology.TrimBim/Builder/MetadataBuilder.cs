// Stand-in for Brimeto TrimBim: MetadataBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System.Collections.Generic;

namespace Brimeto.Technology.TrimBim.Builder
{
    public class MetadataBuilder
    {
        internal readonly List<KeyValuePair<string, string>> Entries = new List<KeyValuePair<string, string>>();

        public void Add(string key, string value)
        {
            Entries.Add(new KeyValuePair<string, string>(key, value));
        }
    }
}
