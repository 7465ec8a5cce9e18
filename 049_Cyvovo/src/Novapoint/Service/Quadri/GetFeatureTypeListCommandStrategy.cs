/*
 * Declares a command strategy derived from ServerCommandInvokerStrategy; its constructor runs the
 * base constructor and then obtains a log4net logger for this type.
 */
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core;
using log4net;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetFeatureTypeListCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Per-class logger, protected so that subclasses log under this strategy's name as well.
        /// </summary>
        protected ILog m_log;
        public GetFeatureTypeListCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetFeatureTypeListCommandStrategy));
        }
    }
}
