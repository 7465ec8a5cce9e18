/*
 * Spatial attribute reader whose shown code only creates a logger named after the class.
 */
namespace Cyvovo.Novapoint.Service.Quadri
{
    public class ProcessInfoCommandStrategy : SpatialAttributeReader
    {
        protected log4net.ILog m_log;

        public ProcessInfoCommandStrategy() : base()
        {

            m_log = log4net.LogManager.GetLogger(typeof(ProcessInfoCommandStrategy));
        }
    }
}
