using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using log4net;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A condition that matches QuadriRefLinks and QuadriRefLinkParts with a topology level equal to <see cref="TopologyLevel"/>.
    /// </summary>
    public class QuadriTopologyLevelCondition : QuadriBaseCondition
    {
        /// <summary>
        /// One logger is shared by all instances and only warns about unreadable XML.
        /// </summary>
        private static ILog m_Log = LogManager.GetLogger(typeof(QuadriTopologyLevelCondition));

        private int m_topologyLevel;

        /// <summary>
        /// Constructs a new <see cref="QuadriTopologyLevelCondition"/>
        /// </summary>
        /// <param name="topologyLevel"></param>
        public QuadriTopologyLevelCondition(int topologyLevel)
        {
            this.m_topologyLevel = topologyLevel;
        }

        /// <summary>
        /// Constructs a new <see cref="QuadriTopologyLevelCondition"/>
        /// </summary>
        public QuadriTopologyLevelCondition()
        {
            this.m_topologyLevel = 0;
        }

        /// <summary>
        /// Gets/sets the TopologyLevel of this condition
        /// </summary>
        public int TopologyLevel
        {
            get
            {
                return this.m_topologyLevel;
            }
            set
            {
                // Raises ConditionModified only on a real change, so setting the same level again
                // notifies no one.
                if (value != this.m_topologyLevel)
                {
                    this.m_topologyLevel = value;
                    this.OnChanged(Cyvovo.Core.Model.RuleChangeFlags.ConditionModified);
                }
            }
        }

        /// <summary>
        /// Checks an item for a match against this condition
        /// </summary>
        /// <param name="item">The item to match against this condition. This is typically a <see cref="QuadriRefLink"/> or a <see cref="QuadriRefLinkPart"/>.</param>
        /// <returns>True if the item matches this condotion</returns>
        public override bool Match(object item)
        {
            // A null item throws instead of returning false, so callers must filter nulls first.
            if (null == item)
            {
                throw new System.ArgumentNullException();
            }

            QuadriRefLink refLink;

			bool retval = false;
            // A part is matched through the level of its owning ref link; any other item type
            // never matches.
            QuadriRefLinkPart refLinkPart = item as QuadriRefLinkPart;
            if (null != refLinkPart)
            {
                refLink = refLinkPart.RefLink;
            }
            else
            {
                refLink = item as QuadriRefLink;
            }

            if (null != refLink)
            {
                retval = refLink.TopologyLevel == m_topologyLevel;
            }

            return retval;
        }

        /// <summary>
        /// A descrption of the rule
        /// </summary>
        public override string Description
        {
            get
            {
                // The resource string must contain a {0} placeholder, which receives the level.
                return string.Format(ResourceManager.GetString("QuadriTopologyLevelCondition"), m_topologyLevel);
            }
        }

        /// <summary>
        /// Writes the condition to a  XmlWriter
        /// </summary>
        /// <param name="xmlWriter">The XmlWriter</param>
        public override void WriteToXML(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("TopologyLevel");
            // Written with the current culture's ToString, while ReadFromXML parses with
            // int.TryParse; a level of 5 is written as "5".
            xmlWriter.WriteString(this.m_topologyLevel.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Creates the condition from xml
        /// </summary>
        /// <param name="xmlNode">the node to affect</param>
        public override void ReadFromXML(XmlNode xmlNode)
        {
            if (null == xmlNode)
            {
                throw new ArgumentNullException("xmlNode");
            }

            // Must match the element name written by WriteToXML.
            const string TOPOLOGYLEVEL = "TopologyLevel";
            XmlNode topologyLevelNode = xmlNode.SelectSingleNode(TOPOLOGYLEVEL);
            // A missing element only logs a warning and leaves the current level unchanged.
            if (null == topologyLevelNode)
            {
                m_Log.WarnFormat("{0} element missing in condition XML", TOPOLOGYLEVEL);
            }
            else
            {
                string levelString = topologyLevelNode.InnerText;
                // TryParse writes 0 on failure anyway; the explicit reset keeps that rule visible.
                // For example, "abc" gives level 0.
                if (!int.TryParse(levelString, out this.m_topologyLevel))
                {
                    m_Log.WarnFormat("Invalid topology level in {0} element. '{1}' is not a valid integer.", TOPOLOGYLEVEL, levelString);
                    this.m_topologyLevel = 0;
                }
            }
        }
    }
}
