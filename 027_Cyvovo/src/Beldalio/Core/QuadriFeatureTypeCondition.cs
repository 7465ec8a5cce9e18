using log4net;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
    /// <summary>
    /// Condition on during a Traversal Task is filtering Document Items and
    /// only stepping into items of a particular dataclass.
    /// </summary>
    public class QuadriFeatureTypeCondition : QuadriBaseCondition
    {
        /// <summary>
        /// The condition starts out holding just this one id; more can be added through
        /// AddFeatureTypeId.
        /// </summary>
        public QuadriFeatureTypeCondition( int featureTypeId )
        {
            m_FeatureTypeIds.Add( featureTypeId );
        }
        public QuadriFeatureTypeCondition()
        {
        }

        /// <summary>
        /// The Identity of the features to search for
        /// </summary>
        public ICollection<int> FeatureTypeIds
        {
            get { return m_FeatureTypeIds; }
        }

        public void AddFeatureTypeId( int featureTypeId )
        {
            // HashSet.Add returns false for an id that is already present, so adding a duplicate
            // raises no change notification.
            bool added = m_FeatureTypeIds.Add( featureTypeId );
            if ( added )
            {
                OnChanged( Cyvovo.Core.Model.RuleChangeFlags.KeySensitive );
            }
        }

        [return: MarshalAs( UnmanagedType.U1 )]
        public bool RemoveFeatureTypeId( int featureTypeId )
        {
            // Removing an id that is not in the set returns false and raises no change
            // notification.
            bool removed = m_FeatureTypeIds.Remove( featureTypeId );
            if ( removed )
            {
                OnChanged( Cyvovo.Core.Model.RuleChangeFlags.KeySensitive );
            }
            return removed;
        }

        [return: MarshalAs( UnmanagedType.U1 )]
        public bool ContainsFeatureTypeId( int featureTypeId )
        {
            return m_FeatureTypeIds.Contains( featureTypeId );
        }

        /// <summary>
        /// Verify if an item is ok to step into, ie. a match to the condition
        /// </summary>
        /// <param name="item">the item to be tested</param>
        /// <returns>true if the item matches, ie. will be treated as a hit</returns>
        [return: MarshalAs( UnmanagedType.U1 )]
        public override bool Match( object item )
        {
            // Anything other than a QuadriFeatureItem never matches, and with an empty id set no
            // item matches either.
            QuadriFeatureItem feature;
            bool match = false;
            feature = item as QuadriFeatureItem;
            if ( null != feature )
            {
                match = m_FeatureTypeIds.Contains( feature.FeatureTypeId );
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
                // Ids are listed in set enumeration order, which is not guaranteed to be insertion
                // or numeric order.
                return string.Format( ResourceManager.GetString( "QuadriFeatureTypeCondition" ), GetFeatureTypeIdsString() );
            }
        }

        /// <summary>
        /// Short representative string returning this object in human readable form.
        /// </summary>
        public override string ToString()
        {
            return ResourceManager.GetString( "QuadriFeatureTypeConditionShort" );
        }

        /// <summary>
        /// Writes the current properties of this condition to an XmlWriter
        /// </summary>
        /// <param name="xmlWriter">the XmlWriter previously opened</param>
        public override void WriteToXML( XmlWriter xmlWriter )
        {
            // Each id becomes its own FeatureTypeId element, so an empty set writes nothing;
            // ReadFromXML reads the same elements back.
            HashSet<int>.Enumerator	enumerator = m_FeatureTypeIds.GetEnumerator();
            if ( enumerator.MoveNext() )
            {
                do
                {
                    int	featureTypeId = enumerator.Current;
                    xmlWriter.WriteStartElement( TAG_FEATURETYPEID );
                    xmlWriter.WriteString(featureTypeId.ToString());
                    xmlWriter.WriteEndElement();
                }
                while( enumerator.MoveNext() );
            }
        }

        /// <summary>
        /// Reads the current properties of this condition from the given XmlNode
        /// </summary>
        /// <param name="xmlNode">the node that should contain this condition</param>
        public override void ReadFromXML( XmlNode xmlNode )
        {
            if ( null == xmlNode )
            {
                throw new ArgumentNullException( "xmlNode" );
            }

            // The previous ids are copied here so that a change notification is raised only when
            // the loaded set is really different.
            HashSet<int> currentFeatureTypeId = new HashSet<int>(m_FeatureTypeIds);

            m_FeatureTypeIds.Clear();
            // Only direct child FeatureTypeId elements are selected. Entries that do not parse as
            // integers are logged and skipped, so a list of "3", "x", "5" loads as {3, 5}.
            XmlNodeList	featureTypeIds = xmlNode.SelectNodes( TAG_FEATURETYPEID );
            if ( null != featureTypeIds )
            {
                foreach ( XmlElement	featureTypeId in featureTypeIds )
                {
                    string	idString = featureTypeId.InnerText;
                    int	id;
                    if ( int.TryParse( idString, out id ) )
                    {
                        m_FeatureTypeIds.Add( id );
                    }
                    else
                    {
                        m_Log.WarnFormat( "Invalid feature type id '{0}' in QuadriFeatureTypeCondition XML: {1}.", idString, xmlNode.OuterXml );
                    }
                }

                // This runs after the whole set has been rebuilt, so loading identical ids raises
                // no change even though the set was cleared first.
                if (!currentFeatureTypeId.SetEquals(m_FeatureTypeIds))
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.KeySensitive);
            }
        }




        /// <summary>
        /// Builds a comma-separated list such as "3, 5, 9", or an empty string when the set is
        /// empty.
        /// </summary>
        private string GetFeatureTypeIdsString()
        {
            string	result = "";
            int	featureTypeId;
            bool	isFirst = true;

            HashSet<int>.Enumerator	enumerator = m_FeatureTypeIds.GetEnumerator();
            if ( enumerator.MoveNext() )
            {
                do
                {
                    featureTypeId = enumerator.Current;
                    if ( isFirst )
                    {
                        result = featureTypeId.ToString();
                        isFirst = false;
                    }
                    else
                    {
                        int	id = featureTypeId;
                        result = result + ", "
                            + id.ToString();
                    }
                }
                while( enumerator.MoveNext() );
            }
            return result;
        }

        static readonly ILog m_Log = LogManager.GetLogger( typeof( QuadriFeatureTypeCondition ) );

        private const string TAG_FEATURETYPEID = "FeatureTypeId";

        private HashSet<int>	m_FeatureTypeIds = new HashSet<int>();
    }
}
