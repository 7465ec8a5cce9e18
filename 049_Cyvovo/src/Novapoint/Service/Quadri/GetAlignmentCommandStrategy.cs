using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core;
using Cyvovo.Core.Math;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetAlignmentCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public GetAlignmentCommandStrategy()
            : base()
        {
            // m_log is protected, so derived classes log under this type's name rather than their
            // own.
            m_log = LogManager.GetLogger(typeof(GetAlignmentCommandStrategy));
        }
    }
}
