using log4net;
using Novapoint.Core.QuadriModel;

using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.ServerExceptions;
using Novapoint.DataService;
using Novapoint.DataService.DataReader;
using ConvertResult.Properties;
using Cyvovo.Core.QuadriModel.XML;
using Novapoint.Core.QuadriModel.XML;
using Novapoint.Core.QuadriModel.XML.FeatureExport;
using System.Xml.Serialization;

namespace Cyvovo.Novapoint.Service.Quadri
{
    /// <summary>
    /// Holds only a logger named after this class. It overrides nothing, so commands reaching it
    /// are handled as the base strategy handles them.
    /// </summary>
    public class GetResultFeatureIdsCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;

        public GetResultFeatureIdsCommandStrategy() : base()
        {
            m_log = LogManager.GetLogger(typeof(GetResultFeatureIdsCommandStrategy));
        }

    }
}
