using log4net;
using Novapoint.Core.QuadriModel;

using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.ServerExceptions;
using Novapoint.DataService;
using Novapoint.DataService.DataReader;
using ConvertResult.Properties;
using Novapoint.Core.QuadriModel.XML.FeatureExport;

namespace Cyvovo.Novapoint.Service.Quadri
{
    /// <summary>
    /// Holds only a logger named after this class. It overrides nothing, so commands are handled as
    /// the base strategy handles them.
    /// </summary>
    public class GetSingleFeatureAttributesCommandStrategy : ServerCommandInvokerStrategy
    {
        public ILog m_log;

        public GetSingleFeatureAttributesCommandStrategy() : base()
        {
            m_log = LogManager.GetLogger(typeof(GetSingleFeatureAttributesCommandStrategy));
        }
    }
}
