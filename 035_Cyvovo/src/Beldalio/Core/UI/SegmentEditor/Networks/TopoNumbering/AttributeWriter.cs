/*
 * Writes values into a feature's attribute by id; EndWrite also takes an attribute id.
 */
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
    public interface AttributeWriter
    {
        void Write(QuadriFeatureItem f, int atId, object value, object options);

        void EndWrite(int atId);
    }
}
