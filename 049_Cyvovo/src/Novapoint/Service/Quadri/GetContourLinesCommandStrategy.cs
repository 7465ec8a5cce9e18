/*
 * Declares a server command strategy whose only member is a per-instance log4net logger, created
 * in the constructor and named after the class.
 */
using log4net;

using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

using QuadriFeatureSet = Cyvovo.Novapoint.Core.QuadriFeatureSet;
using QuadriModel = Cyvovo.Novapoint.Core.QuadriModel;


namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetContourLinesCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;

        public GetContourLinesCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetContourLinesCommandStrategy));
        }
    }
}
