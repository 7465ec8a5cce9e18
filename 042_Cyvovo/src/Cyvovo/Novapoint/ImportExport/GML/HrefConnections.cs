using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.IO.Quadri.DataSource.Exceptions;
using nvdb;
using System.Collections.Generic;
using QuadriModel = Novapoint.Core.QuadriModel;
using System.Xml;
using System.Reflection;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    public partial class HrefConnections
    {
        private IUserLog m_log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Current context stamped into every entry registered by CheckAttributeForRefIds; callers
        /// must set it with CurrentFeature and CurrentSpatialIndex before registering.
        /// </summary>
        int m_currentFeatureId = 0;
        /// <summary>
        /// -1 means no spatial has been selected yet.
        /// </summary>
        int m_currentSpatialIndex = -1;

        string m_gmlID = "gml:id";

        string m_href = "xlink:href";

        /// <summary>
        /// Provides a map in the following manner:
        /// --------------------------------------
        /// Key:     GMLID string found from the gml:id
        /// Value:   Stores an HrefEntry which contains the feature instance id and spatial instance 
        ///          index, the id(key) belongs to both so connections can be made. This one contains
        ///          gml IDs and not href refeferncing. 
        /// --------------------------------------
        /// </summary>
        Dictionary<string, HrefEntry> m_IdRegistrations = new Dictionary<string, HrefEntry>();

        /// <summary>
        /// Provides map in the following manner:
        /// -------------------------------------
        /// Key:      An HrefEntry that contains the feature instance id and spatial instance index belonging 
        ///           to the Value(string of gmlID, which is not used here) in common so connections can be made.
        ///           This contains href refencing and not gml IDs.
        /// Value:    a string of the HrefEntry keys Value data
        /// -------------------------------------
        /// </summary>
        Dictionary<HrefEntry, string> m_HrefRegistrations = new Dictionary<HrefEntry, string>();


        public void RegisterGmlId(string gmlId, int featureId, bool isSpatial, int spatialIndex)
        { }

        /// <summary>
        /// Register in, href registration map Key as gmlID
        /// and HreEntry as value, to make connection between spatials
        /// when a feature has been added to the store.
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="hrefId"></param>
        public void CheckAttributeForRefIds(XmlAttributeCollection attribute, HrefIdentificator hrefId)
        {
            foreach (XmlNode node in attribute)
            {
                if (node.Name == m_gmlID)
                {
                    // Only the first registration of a gml:id is kept; later duplicates are
                    // ignored.
                    if(!m_IdRegistrations.ContainsKey(node.Value))
                        m_IdRegistrations.Add(node.Value, new HrefEntry(m_currentFeatureId, m_currentSpatialIndex, hrefId));
                }
                else if(node.Name == m_href) 
                {
                    // Add throws if an equal key is already present; HrefEntry does not override
                    // equality, so each new entry is a distinct key.
                    m_HrefRegistrations.Add(new HrefEntry(m_currentFeatureId, m_currentSpatialIndex, hrefId), node.Value);
                }
            }
        }

        /// <summary>
        /// Sets current feature id. Used to keep track of spatials
        /// from different features when adding them to store.
        /// Id's are only unique in one document, not in documents
        /// where multiple features has been read in. 
        /// </summary>
        /// <param name="currentFeatureId"></param>
        public void CurrentFeature(int currentFeatureId)
        {
            m_currentFeatureId = currentFeatureId;
        }

        /// <summary>
        /// Sets current spatial id. Used to keep track of a spatials Id
        /// name so cross features in a document can find each other 
        /// based on the spatials id.
        /// </summary>
        /// <param name="currentSpatialIndex"></param>
        public void CurrentSpatialIndex(int currentSpatialIndex)
        {
            m_currentSpatialIndex = currentSpatialIndex;
        }

        public HrefEntry GetSpatialFromHref(string hrefId)
        {
            // Returns null when the id was never registered.
            if (m_IdRegistrations.ContainsKey(hrefId))
            {
                return m_IdRegistrations[hrefId];
            }
            return null;
        }

        /// <summary>
        /// Iterates through map of href references, and checks if any
        /// from the gmlID references connects to any gmlIDs in either 
        /// the Pipelines gmlIDs, or PipelineSegments. After matching 
        /// refenrece links are established to connect geometry.
        /// </summary>
        /// <param name="featureSet"></param>
        public unsafe void ConnectSpatialHref(FeatureSet* featureSet)
        {
            HrefEntry copyToEntry = null;
            HrefEntry copyFromEntry = null;
            string refID = null;
            // If hrefid maps to ID, copy geometry between spatials
            foreach (KeyValuePair<HrefEntry, string> entry in m_HrefRegistrations)
            {
                 refID = entry.Value;
                // Hrefs whose target id was never registered are skipped without notice.
                if (m_IdRegistrations.ContainsKey(refID))
                {
                    copyToEntry = entry.Key;
                    copyFromEntry = m_IdRegistrations[refID];
                    // A feature target has its spatials copied; a FeatureProperty pointing at
                    // ConsistOf makes an association instead; other pairings do nothing.
                    if(copyFromEntry.GetHrefIdentificator() == HrefIdentificator.Feature)
                    {
                        CopyHrefConnectedSpatials(featureSet, copyToEntry, copyFromEntry);
                    }
                    else if(copyToEntry.GetHrefIdentificator() == HrefIdentificator.FeatureProperty
                        && copyFromEntry.GetHrefIdentificator() == HrefIdentificator.ConsistOf)
                    {
                        MakeFeatureAssosationConnection(featureSet, copyToEntry, copyFromEntry);
                    }
                }
            }
        }

        private unsafe void MakeFeatureAssosationConnection(FeatureSet* featureSet, HrefEntry copyToEntry, HrefEntry copyFromEntr)
        {
            // Tries the forward direction first and only tries the reverse when that reports no
            // connection.
            if (!ConnectFeatures(featureSet, copyToEntry, copyFromEntr))
            {
                ConnectFeatures(featureSet, copyFromEntr, copyToEntry);
            }
        }
    }
}
