using System.Xml;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes of log items: the colour and geometry choice common to all drawings.
    /// </summary>
    public class LogItemDrawingAttrs : DrawingAttrsBase
    {
        public override void Assign(DrawingAttributes source)
        {
            AssignCommon(source);
        }

        public override void Reset()
        {
            ResetCommon();
        }

        public override void WriteToXML(XmlWriter xmlWriter)
        {
            WriteToXMLCommon(xmlWriter);
        }

        public override void ReadFromXML(XmlNode xmlNode)
        {
            ReadFromXMLCommon(xmlNode);
        }
    }
}
