using System;
using System.Xml;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
    /// <summary>
    /// Condition on during a Traversal Task is filtering Document Items and
    /// only stepping into items of a particular dataclass.
    /// </summary>
    public class QuadriFeatureTypeGroupCondition : QuadriBaseCondition
    {
        private int m_FeatureTypeGroupId;

        public QuadriFeatureTypeGroupCondition(int featureTypeGroupId)
        {
            m_FeatureTypeGroupId = featureTypeGroupId;
        }
        public QuadriFeatureTypeGroupCondition()
        {
            // Group id 0 is the default until the property is set or read from XML.
            m_FeatureTypeGroupId = 0;
        }

        /// <summary>
        /// The ID of the FeatureGroup to search for
        /// </summary>
        public int FeatureTypeGroupId
        {
            get { return m_FeatureTypeGroupId; }
            set
            {
                // OnChanged fires only on a real change, so assigning the same value again stays
                // silent.
                if (m_FeatureTypeGroupId != value)
                {
                    m_FeatureTypeGroupId = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.KeySensitive);
                }
            }
        }

        /// <summary>
        /// Verify if an item is ok to step into, ie. a match to the condition
        /// </summary>
        /// <param name="item">the item to be tested</param>
        /// <returns>true if the item matches, ie. will be treated as a hit</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Match(object item)
        {
            QuadriFeatureItem feature;
            bool match = false;
            feature = item as QuadriFeatureItem;
            // Without a model the groups of the feature type cannot be looked up, so the item does
            // not match.
            if (null != feature && null != feature.Model )
            {
                ReadOnlyCollection<QuadriFeatureTypeGroup>	groups
                    = feature.Model.Project.FeatureTypeGroups.GetGroupsOfFeatureType( feature.FeatureTypeId );
                if ( null != groups )
                {
                    foreach ( QuadriFeatureTypeGroup groupOfFeatureTypes in groups )
                    {
                        // The item matches if any group containing its feature type has the
                        // configured id.
                        if (groupOfFeatureTypes.ID == m_FeatureTypeGroupId)
                        {
                            return true; 
                        }
                    }
                }
            }
            return match;
        }

        /// <summary>
        /// Descriptive string to be shown to the user.
        /// </summary>
        public override string Description
        {
            get
            {
                int groupId = m_FeatureTypeGroupId;
                return string.Format(ResourceManager.GetString("QuadriFeatureTypeGroupCondition"), groupId.ToString());
            }
        }

        /// <summary>
        /// Short representative string returning this object in human readable form.
        /// </summary>
        public override string ToString()
        {
            return ResourceManager.GetString("QuadriFeatureTypeGroupConditionShort");
        }
        
        /// <summary>
        /// Writes the current properties of this condition to an XmlWriter
        /// </summary>
        /// <param name="xmlWriter">the XmlWriter previously opened</param>
        public override void WriteToXML(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("FeatureTypeGroupId");
            int	groupId = m_FeatureTypeGroupId;
            xmlWriter.WriteString(groupId.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads the current properties of this condition from the given XmlNode
        /// </summary>
        /// <param name="xmlNode">the node that should contain this condition</param>
        public override void ReadFromXML(XmlNode xmlNode)
        {
            // The whole inner text of the node is parsed, so the node must hold nothing but the
            // FeatureTypeGroupId element. Non-numeric text throws a FormatException, and a null
            // node throws too.
            m_FeatureTypeGroupId = Convert.ToInt32(xmlNode.InnerText);
        }
    }
}
