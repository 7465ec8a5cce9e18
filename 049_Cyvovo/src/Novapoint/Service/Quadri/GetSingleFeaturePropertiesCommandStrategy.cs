using log4net;
using Novapoint.Core.QuadriModel;

using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.ServerExceptions;
using Novapoint.DataService;
using Novapoint.DataService.DataReader;
using ConvertResult.Properties;

namespace Cyvovo.Novapoint.Service.Quadri
{
    /// <summary>
    /// Holds only a logger named after this class. It overrides nothing, so commands are handled by
    /// base behaviour.
    /// </summary>
    public class GetSingleFeaturePropertiesCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;

        public GetSingleFeaturePropertiesCommandStrategy() : base()
        {
            m_log = LogManager.GetLogger(typeof(GetSingleFeaturePropertiesCommandStrategy));
        }

    }
}
