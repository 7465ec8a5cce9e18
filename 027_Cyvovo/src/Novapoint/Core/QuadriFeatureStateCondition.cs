/*
 * Matches an item when its server state equals a configured QuadriItemServerState, checking
 * feature items, net elements and reference link parts in that order. The state is stored as a
 * single FeatureState XML element.
 */
using System;
using System.Xml;
using log4net;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// This condition matches everything that matches a feature state.
    /// </summary>
    public class QuadriFeatureStateCondition : QuadriBaseCondition
    {
        static ILog m_Log = LogManager.GetLogger(typeof(QuadriFeatureStateCondition));

        /// <summary>
        /// The parameterless constructor leaves this at the enum's default value until FeatureState
        /// or ReadFromXML sets it.
        /// </summary>
        private QuadriItemServerState m_FeatureState;

        public QuadriFeatureStateCondition(QuadriItemServerState state)
        {
            m_FeatureState = state;
        }

        public QuadriFeatureStateCondition()
        {
        }

        public QuadriItemServerState FeatureState
        {
            get
            {
                return m_FeatureState;
            }
            set
            {
                if (value != m_FeatureState)
                {
                    m_FeatureState = value;
                    OnChanged(RuleChangeFlags.AttributeValue);
                }
            }
        }

        /// <summary>
        /// A feature item is tested by FeatureState, a net element by NetElementState and a link
        /// part by ServerState; any other type, including null, gives false.
        /// </summary>
        public override bool Match(Object item)
        {
            bool matched = false;
            QuadriFeatureItem quadriFeature = item as QuadriFeatureItem;
            if (null != quadriFeature)
            {
                matched = (quadriFeature.FeatureState == m_FeatureState);
            }
            else
            {
                QuadriNetElementItem quadriNetElement = item as QuadriNetElementItem;
                if (null != quadriNetElement)
                {
                    matched = (quadriNetElement.NetElementState == m_FeatureState);
                }
                else
                {
                    QuadriRefLinkPart quadriReflinkPart = item as QuadriRefLinkPart;
                    if (null != quadriReflinkPart)
                    {
                        matched = (quadriReflinkPart.ServerState == m_FeatureState);
                    }
                }
            }
            return matched;
        }
        
        public override string Description
        {
            get
            {
                return string.Format(ResourceManager.GetString("QuadriFeatureStateCondition"), m_FeatureState.ToString());
            }
        }

        public override void WriteToXML(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("FeatureState");
            // Convert.ToString writes the enum name, which ReadFromXML parses case-insensitively.
            xmlWriter.WriteString(Convert.ToString(m_FeatureState));
            xmlWriter.WriteEndElement();
        }

        public override void ReadFromXML(XmlNode xmlNode)
        {
            XmlNode childNode;
            ArgumentException argumentException = null;

            if (null == xmlNode)
            {
                throw new ArgumentNullException("xmlNode");
            }

            // Only a direct FeatureState child is looked up. A missing element logs a warning and
            // unparseable text is logged; in both cases the previous state is kept, and no
            // exception leaves the method. The field is assigned directly, so no OnChanged is
            // raised.
            childNode = xmlNode.SelectSingleNode("FeatureState");
            if (null == childNode)
            {
                m_Log.WarnFormat("{0} element missing in condition XML", "FeatureState");
            }
            else
            {
                try
                {
                    m_FeatureState = (QuadriItemServerState)Enum.Parse(typeof(QuadriItemServerState), childNode.InnerText, true);
                }
                catch (ArgumentException e)
                {
                    argumentException = e;
                    m_Log.Error(string.Format("Invalid feature state ({0}) in XML", xmlNode.InnerText), argumentException);
                }
            }
        }
    }
}
