/*
 * Declares a strategy class derived from ServerCommandInvokerStrategy whose constructor calls the
 * base constructor and then fetches a log4net logger for this type.
 */
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetFeaturesConnectedToReflinkCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Per-type logger, so messages from this strategy can be filtered apart from the others.
        /// </summary>
        protected ILog m_log;
        public GetFeaturesConnectedToReflinkCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetFeaturesConnectedToReflinkCommandStrategy));
        }
}
}
