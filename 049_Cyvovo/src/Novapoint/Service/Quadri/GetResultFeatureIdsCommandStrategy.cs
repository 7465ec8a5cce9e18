/*
 * Creates a log4net logger named after GetResultFeatureIdsCommandStrategy at construction; command
 * execution is left entirely to the inherited ServerCommandInvokerStrategy behaviour.
 */
using log4net;

using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using System.Xml.Serialization;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetResultFeatureIdsCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;

        public GetResultFeatureIdsCommandStrategy() : base()
        {
            m_log = LogManager.GetLogger(typeof(GetResultFeatureIdsCommandStrategy));
        }

    }
}
