/*
 * Creates a log4net logger named after this strategy. Everything else this class does comes from
 * SpatialAttributeReader.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class TaskExecutionPropertiesCommandStrategy : SpatialAttributeReader
    {
        // get a reference to the logger
        protected log4net.ILog m_log;
        public TaskExecutionPropertiesCommandStrategy() 
        {
            m_log = log4net.LogManager.GetLogger(typeof(TaskExecutionPropertiesCommandStrategy));
        }
    }
}
