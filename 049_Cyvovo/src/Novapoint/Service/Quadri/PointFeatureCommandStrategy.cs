/*
 * Spatial attribute reader for point features whose constructor only creates a class-named logger.
 */
namespace Cyvovo.Novapoint.Service.Quadri
{
    public class PointFeatureCommandStrategy : SpatialAttributeReader
    {
        protected log4net.ILog m_log;

        public PointFeatureCommandStrategy() : base()
        {

            m_log = log4net.LogManager.GetLogger(typeof(PointFeatureCommandStrategy));
        }
    }
}
