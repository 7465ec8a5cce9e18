/*
 * Spatial attribute reader whose constructor only sets up a class-named logger.
 */
namespace Cyvovo.Novapoint.Service.Quadri
{
    public class LinestringFeatureCommandStrategy : SpatialAttributeReader
    {
        protected log4net.ILog m_log;

        public LinestringFeatureCommandStrategy()
            : base()
        {

            m_log = log4net.LogManager.GetLogger(typeof(LinestringFeatureCommandStrategy));
        }
    }
}
