namespace Cyvovo.Novapoint.Wizard
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Xml;
    using log4net;
    using Cyvovo.Core;
    using Cyvovo.Core.Configuration;
    using Cyvovo.Core.Math;

    /// <summary>
    /// XML element containing start-polygon area of interest definition
    /// </summary>
    public class AreaOfInterestSectionHandler : SectionHandlerBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Tag name the handler supports
        /// </summary>
        public const string TAG_AREAOFINTEREST = "AreaOfInterest";
        public const string TAG_VERTEX = "Vertex";
        public const string ATTR_X = "x";
        public const string ATTR_Y = "y";

        /// <summary>
        /// Adds tags that the section handler supports to the m_SupportedTags list property
        /// </summary>
        protected override void RegisterSupportedTags()
        {
            m_SupportedTags.Add(TAG_AREAOFINTEREST);
        }

        /// <summary>
        /// Adds object types that this section handler can write
        /// </summary>
        protected override void RegisterSupportedObjectTypes()
        {
        }

        /// <summary>
        /// Reads the XML content and returns it as the defined object
        /// </summary>
        /// <param name="xNode">The XML document node and content to be processed</param>
        /// <returns>The object containing the XML content. If nothing is read, null is returned</returns>
        public override object Read(XmlNode xNode)
        {
            return Read(xNode, null);
        }

        /// <summary>
        /// Reads the XML content and returns it as the defined object
        /// </summary>
        /// <param name="xNode">The XML document node and content to be processed</param>
        /// <param name="args">Arguments for how to read the XML content</param>
        /// <returns>The object containing the XML content. If nothing is read, null is returned</returns>
        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            // A null or non-element node throws, while a section with too few or degenerate
            // vertices returns null instead.
            if (xNode == null) throw new ArgumentNullException("xNode");

            XmlElement node = xNode as XmlElement;
            if (node == null) throw new ArgumentException("Not a XML Element", "xNode");

            Polygon2D poly = new Polygon2D();
            // Vertices are added in document order, so the polygon follows the order of the Vertex
            // elements.
            foreach (XmlElement childNode in node.SelectChildElements(TAG_VERTEX))
            {            
                // The invariant culture makes "12.5" parse the same on every machine locale. A
                // missing attribute gives an empty string, and Double.Parse then throws.
                var x = Double.Parse(childNode.GetAttribute(ATTR_X), NumberFormatInfo.InvariantInfo);
                var y = Double.Parse(childNode.GetAttribute(ATTR_Y), NumberFormatInfo.InvariantInfo);

                poly.Add(new Point2D(x, y));
            }

            m_Log.DebugFormat("Read vertex count: {0} Area {1}", poly.Count, poly.GetArea());
            // At least three vertices and a positive area are required. For example, (0,0), (1,0),
            // (2,0) has area 0 and is rejected.
            if (poly.Count>= 3 && poly.GetArea() > 0)
            {
                return new AoiData { Polygon = poly };
            }
            return null;
        }

        /// <summary>
        /// Writes the object data to the XmlWriter as XML content
        /// </summary>
        /// <param name="obj">Object containing the data to be processed 
        /// </param>
        /// <param name="writer">The XmlWriter to write the data to</param>
        public override void Write(object obj, XmlWriter writer)
        {
            this.Write(obj, writer, null);
        }

        /// <summary>
        /// Writes the object data to the XmlWriter as XML content
        /// </summary>
        /// <param name="obj">Object containing the data to be processed 
        /// </param>
        /// <param name="writer">The XmlWriter to write the data to</param>
        /// <param name="args">Arguments for how to write the specified object as XML content</param>
        public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
        {
            // This handler is read-only; writing always throws.
            throw new Exception("The method or operation is not implemented.");
        }

    }
}
