using log4net;
using System;
using System.Xml;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
    /// <summary>
    /// Matches features that hold a spatial attribute of one of the given spatial types (QuadriSpatialType
    /// flags); other items never match.
    /// </summary>
    public class QuadriFeatureHasSpatialTypeCondition : QuadriBaseCondition
    {
        public QuadriFeatureHasSpatialTypeCondition( int spatialTypes )
        {
            m_SpatialTypes = spatialTypes;
        }

        public QuadriFeatureHasSpatialTypeCondition()
        {
        }

        /// <summary>
        /// Verify if an item is ok to step into, ie. a match to the condition
        /// </summary>
        /// <param name="item">the item to be tested</param>
        /// <returns>true if the item is a feature holding one of the spatial types</returns>
        public override bool Match( object item )
        {
            QuadriFeatureItem feature = item as QuadriFeatureItem;
            return null != feature && feature.SpatialAttributes.ContainsSpatialType( (QuadriSpatialType)m_SpatialTypes );
        }

        /// <summary>
        /// Descriptive string to be shown to the user.
        /// </summary>
        public override string Description
        {
            get { return string.Format( ResourceManager.GetString( "QuadriFeatureHasSpatialTypeCondition" ), m_SpatialTypes ); }
        }

        /// <summary>
        /// Writes the spatial types to an XmlWriter
        /// </summary>
        public override void WriteToXML( XmlWriter xmlWriter )
        {
            xmlWriter.WriteStartElement( TAG_SPATIALTYPES );
            xmlWriter.WriteString( m_SpatialTypes.ToString() );
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads the spatial types from the given XmlNode
        /// </summary>
        public override void ReadFromXML( XmlNode xmlNode )
        {
            if ( null == xmlNode )
            {
                throw new ArgumentNullException( "xmlNode" );
            }
            XmlNode idNode = xmlNode.SelectSingleNode( TAG_SPATIALTYPES );
            int id;
            if ( null == idNode || !int.TryParse( idNode.InnerText, out id ) )
            {
                m_Log.WarnFormat( "Invalid spatial types in QuadriFeatureHasSpatialTypeCondition XML: {0}.", xmlNode.OuterXml );
                return;
            }
            if ( id != m_SpatialTypes )
            {
                m_SpatialTypes = id;
                OnChanged( Cyvovo.Core.Model.RuleChangeFlags.KeySensitive );
            }
        }

        static readonly ILog m_Log = LogManager.GetLogger( typeof( QuadriFeatureHasSpatialTypeCondition ) );

        private const string TAG_SPATIALTYPES = "SpatialTypes";

        private int m_SpatialTypes;
    }
}
