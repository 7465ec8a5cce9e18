using System.Collections.Generic;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// The shape values an F2F entry gives every converted feature by default (its
    /// DefaultShapeAttrs element), each child wrapped as a ShapeValueNavigator.
    /// </summary>
    public class DefaultShapeValueList : XmlEntry
    {
        private readonly List<ShapeValueNavigator> m_values = new List<ShapeValueNavigator>();

        public DefaultShapeValueList(XmlElement xmlNode) : base(xmlNode)
        {
            foreach (XmlNode child in xmlNode.ChildNodes)
            {
                if (child is XmlElement element)
                    m_values.Add(new ShapeValueNavigator(element));
            }
        }

        public int Count
        {
            get { return m_values.Count; }
        }

        public ShapeValueNavigator this[int index]
        {
            get { return m_values[index]; }
        }
    }
}
