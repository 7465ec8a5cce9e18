/*
 * Declares a strategy class based on ServerCommandInvokerStrategy whose constructor only assigns a
 * log4net logger keyed to its own type.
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
    public class GetFeatureTypeAndVersionCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Logger created after the base constructor, so it exists before any method of this
        /// instance runs.
        /// </summary>
        protected ILog m_log;

        public GetFeatureTypeAndVersionCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetFeatureTypeAndVersionCommandStrategy));
        }
    }
}
