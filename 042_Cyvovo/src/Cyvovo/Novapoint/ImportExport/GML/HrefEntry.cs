/*
 * Holds the feature instance id, spatial index and href kind, all fixed in the constructor.
 * HrefConnections stores these entries as values in its gml:id map and as keys in its href map.
 * Equals is not overridden, so as keys they compare by reference.
 */
namespace Cyvovo.Novapoint.ImportExport.GML
{
    public class HrefEntry
    {

        int m_currentFeatureId = 0;
        int m_spatialIndex = -1;
        HrefIdentificator m_hrefIdentificator;


        public HrefEntry(int currentFeatureId, int spatialIndex, HrefIdentificator idenficator)
        {
            m_currentFeatureId = currentFeatureId;
            m_spatialIndex = spatialIndex;
            m_hrefIdentificator = idenficator;
        }

        public int GetFeatureInstanceId()
        {
            return m_currentFeatureId;
        }

        public int GetSpatialIndex()
        {
            return m_spatialIndex;
        }

        public HrefIdentificator GetHrefIdentificator()
        {
            return m_hrefIdentificator;
        }
    }
}
