/*
 * Declares a strategy class derived from ServerCommandInvokerStrategy; its constructor calls the
 * base constructor and then fetches a log4net logger for this type.
 */
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Core;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core;
using log4net;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetCrossSectionFeaturesCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Logger assigned once in the constructor; protected, so derived strategies write through
        /// the same named logger.
        /// </summary>
        protected ILog m_log;
        public GetCrossSectionFeaturesCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetCrossSectionFeaturesCommandStrategy));
        }
    }
}
