/*
 * Writes one attribute value directly onto a feature. Read-only features are reported to the user
 * log and left unchanged. An existing attribute is kept unless OverrideExsitingValue is set, and a
 * missing one is created first. EndWrite does nothing here.
 */
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
    public class DirectWriter : AttributeWriter
    {
        public virtual bool OverrideExsitingValue { get; set; } = false;
        public DirectWriter(bool overrideExisting)
        {
            OverrideExsitingValue = overrideExisting;
        }
        public virtual void Write(QuadriFeatureItem f, int atId, object value, object options)
        {
            if(f.ReadOnly)
            {
                SegmentEditorControl.UserLog.Error(new UserLogItem(int.MaxValue, string.Format(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.CannotModifyReadOnlyObject))
                {
                    Item = f
                });
                return;
            }
            var atSet = f.Attributes;
            QuadriBaseAttribute at = null;
            if (atSet.TryGetAttribute(atId, out at) && !OverrideExsitingValue)
                return;
            // Creates the attribute only when the lookup found none; if creation returns null,
            // nothing is written.
            if (at == null)
                at = atSet.CreateNewAttribute(atId);
            if (at != null)
                at.SetValue(value);
        }

        public virtual void EndWrite(int atId)
        {

        }
    }
}
