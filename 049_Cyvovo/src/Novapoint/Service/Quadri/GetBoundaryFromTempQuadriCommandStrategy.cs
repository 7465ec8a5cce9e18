/*
 * Declares a strategy class derived from ServerCommandInvokerStrategy whose only action is to
 * obtain a log4net logger for its own type during construction.
 */
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetBoundaryFromTempQuadriCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Logger keyed to this type, created after the base constructor has run; protected for
        /// subclasses.
        /// </summary>
        protected ILog m_log;

        public GetBoundaryFromTempQuadriCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetBoundaryFromTempQuadriCommandStrategy));
        }
}
}
