/*
 * Declares a server command strategy whose only member is a per-instance log4net logger created in
 * its constructor.
 */
using log4net;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;


namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetKMFromStationCommandStrategy : ServerCommandInvokerStrategy
    {

        protected ILog m_log;

        public GetKMFromStationCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetKMFromStationCommandStrategy));
        }
    }
}
