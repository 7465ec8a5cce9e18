/*
 * Holds an index of attribute types by id, together with the feature catalogue version it was
 * built from; ObjectCatalogManager compares that version to decide on a rebuild.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.ObjectCatalog
{
    public class ObjectCatalog
    {
        public Cyvovo.Novapoint.Core.QuadriAttributeType GetGlobalAttrType(int atId)
        {
            Cyvovo.Novapoint.Core.QuadriAttributeType ret;
            // Unknown ids give null.
            if (GlobalAttrIndexer.TryGetValue(atId, out ret))
                return ret;
            else
                return null;
        }

        public Dictionary<int, Cyvovo.Novapoint.Core.QuadriAttributeType> GlobalAttrIndexer = new Dictionary<int, Cyvovo.Novapoint.Core.QuadriAttributeType>();

        public string FcVersion = null;
    }
}
