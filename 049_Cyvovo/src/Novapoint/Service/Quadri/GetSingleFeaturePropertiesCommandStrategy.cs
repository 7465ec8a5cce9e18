/*
 * Creates a log4net logger named after GetSingleFeaturePropertiesCommandStrategy at construction;
 * command execution is left entirely to the inherited ServerCommandInvokerStrategy behaviour.
 */
using log4net;

using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetSingleFeaturePropertiesCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;

        public GetSingleFeaturePropertiesCommandStrategy() : base()
        {
            m_log = LogManager.GetLogger(typeof(GetSingleFeaturePropertiesCommandStrategy));
        }

    }
}
