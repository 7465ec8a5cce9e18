using System;
using System.Xml;
using log4net;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
    /// <summary>
    /// Condition on during a Traversal Task is filtering Document Items and
    /// only stepping into items of a particular dataclass.
    /// </summary>
    public class QuadriNetElementTypeCondition : QuadriBaseCondition
    {
        private static ILog m_Log = LogManager.GetLogger( typeof( QuadriNetElementTypeCondition ) );
        /// <summary>
        /// A value of 0 is kept whenever the element is missing or its content cannot be parsed.
        /// </summary>
        int m_netElementTypeId;
        public QuadriNetElementTypeCondition(int netElementTypeId)
        {
            m_netElementTypeId = netElementTypeId;
        }
        public QuadriNetElementTypeCondition()
        {
            m_netElementTypeId = 0;
        }

        /// <summary>
        /// The ID of the NetElementType to search for
        /// </summary>
        public int NetElementTypeId
        {
            get { return m_netElementTypeId; }
            set
            {
                if (m_netElementTypeId != value)
                {
                    m_netElementTypeId = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.KeySensitive);
                }
            }
        }

        /// <summary>
        /// True when <paramref name="item"/> is a net element of the net element type searched for.
        /// </summary>
        public override bool Match(object item)
        {
            QuadriNetElementItem netElement = item as QuadriNetElementItem;
            return null != netElement && netElement.NetElementTypeId == m_netElementTypeId;
        }

        /// <summary>
        /// Descriptive string to be shown to the user.
        /// </summary>
        public override string Description
        {
            get
            {
                return string.Format(ResourceManager.GetString("QuadriNetElementTypeCondition"), this.m_netElementTypeId );
            }
        }
        
        /// <summary>
        /// Writes the current properties of this condition to an XmlWriter
        /// </summary>
        /// <param name="xmlWriter">the XmlWriter previously opened</param>
        public override void WriteToXML(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("NetElementTypeId");
            int netTypeId = this.m_netElementTypeId;
            xmlWriter.WriteString(netTypeId.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads the current properties of this condition from the given XmlNode
        /// </summary>
        /// <param name="xmlNode">the node that should contain this condition</param>
        public override void ReadFromXML(XmlNode xmlNode)
        {
            if (null == xmlNode)
            {
                throw new ArgumentNullException("xmlNode");
            }
            XmlNode netElementTypeIdElement = xmlNode.SelectSingleNode("NetElementTypeId");
            if (null == netElementTypeIdElement)
            {
                // When the element is missing, the current value is left unchanged and only a
                // warning is logged.
                m_Log.WarnFormat( "{0} element missing in condition XML", "NetElementTypeId");
            }
            else
            {
                string elementValue = netElementTypeIdElement.InnerText;
                // TryParse sets the field to 0 on failure anyway; the explicit assignment below
                // makes that default plain.
                if (!int.TryParse( elementValue, out m_netElementTypeId))
                {
                    m_Log.WarnFormat("Invalid net element type id in {0} element. '{1}' is not a valid integer.", "NetElementTypeId",elementValue);
                    // Parse failures reset the id to 0, unlike a missing element, which keeps the
                    // previous value.
                    m_netElementTypeId = 0; // default
                }
            }
        }
    }
}
