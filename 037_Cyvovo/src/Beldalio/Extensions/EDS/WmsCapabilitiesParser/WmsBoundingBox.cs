namespace Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser
{
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// A bounding box a WMS layer gives in its capabilities.
    /// </summary>
    public class WmsBoundingBox
    {
        private readonly XElement m_Element;

        public WmsBoundingBox(XElement element)
        {
            m_Element = element;
        }

        /// <summary>
        /// Gets the coordinate system of the box: its SRS attribute (WMS 1.1) or CRS attribute (WMS 1.3).
        /// </summary>
        public string Srs => m_Element.Attributes().Where(x => x.Name.LocalName.ToUpper() == "SRS" || x.Name.LocalName.ToUpper() == "CRS").Select(x => x.Value).FirstOrDefault();
    }
}
