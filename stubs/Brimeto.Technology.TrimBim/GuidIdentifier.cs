// Stand-in for Brimeto TrimBim: GuidIdentifier (Brimeto.Technology.TrimBim), written from what our callers use.
using System;

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// Identifies an entity by a GUID.
    /// </summary>
    public class GuidIdentifier
    {
        public GuidIdentifier(Guid guid)
        {
            Guid = guid;
        }

        public Guid Guid { get; private set; }

        public override string ToString()
        {
            return Guid.ToString();
        }
    }
}
