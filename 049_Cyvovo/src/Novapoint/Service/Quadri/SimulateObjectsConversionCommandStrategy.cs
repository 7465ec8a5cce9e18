/*
 * Sets up a log4net logger named after this strategy. The class adds no ExecuteCommand override,
 * so command handling is whatever ServerCommandInvokerStrategy provides.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class SimulateObjectsConversionCommandStrategy : ServerCommandInvokerStrategy
    {
        // get a reference to the logger
        private log4net.ILog m_log;
        public SimulateObjectsConversionCommandStrategy()
        {
            m_log = log4net.LogManager.GetLogger(typeof(SimulateObjectsConversionCommandStrategy));
        }
    }
}
