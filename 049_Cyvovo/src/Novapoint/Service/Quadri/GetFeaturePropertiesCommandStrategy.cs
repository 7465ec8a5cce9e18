/*
 * Declares a command strategy derived from ServerCommandInvokerStrategy; construction calls the
 * base constructor, then fetches a log4net logger for this class.
 */
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetFeaturePropertiesCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Logger named after this type; protected for use in derived strategies.
        /// </summary>
        protected ILog m_log;
        public GetFeaturePropertiesCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetFeaturePropertiesCommandStrategy));
        }
}
}
