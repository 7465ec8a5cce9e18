/*
 * Creates a log4net logger named after this strategy. All command behavior comes from the
 * SpatialAttributeReader base class.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class TaskDefinitionPropertiesCommandStrategy : SpatialAttributeReader
    {
        // get a reference to the logger
        protected log4net.ILog m_log;
        public TaskDefinitionPropertiesCommandStrategy() 
        {
            m_log = log4net.LogManager.GetLogger(typeof(TaskDefinitionPropertiesCommandStrategy));
        }
    }
}
