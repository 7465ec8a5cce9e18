/*
 * Creates a log4net logger named after GetSingleFeatureAttributesCommandStrategy at construction;
 * command execution is left entirely to the inherited ServerCommandInvokerStrategy behaviour.
 */
using log4net;

using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetSingleFeatureAttributesCommandStrategy : ServerCommandInvokerStrategy
    {
        public ILog m_log;

        public GetSingleFeatureAttributesCommandStrategy() : base()
        {
            m_log = LogManager.GetLogger(typeof(GetSingleFeatureAttributesCommandStrategy));
        }
    }
}
