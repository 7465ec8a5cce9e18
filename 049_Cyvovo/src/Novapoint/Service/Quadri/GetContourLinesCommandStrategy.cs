using log4net;

using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO.Quadri;
using Cyvovo.Novapoint.Core.IO.Quadri.XmlExport;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Commands.Dtm.ContourLines;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Services.Query;

using QuadriContourLineMetaData = Cyvovo.Novapoint.Core.QuadriContourLineMetaData;
using QuadriFeatureSet = Cyvovo.Novapoint.Core.QuadriFeatureSet;
using QuadriModel = Cyvovo.Novapoint.Core.QuadriModel;

using SMOL = Cyvovo.Novapoint.Service.SMOL;

namespace Cyvovo.Novapoint.Service.Quadri
{
    /// <summary>
    /// Command strategy for contour lines. As shown, it only sets up a logger.
    /// </summary>
    public class GetContourLinesCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;

        public GetContourLinesCommandStrategy()
        {
            // The logger is created once per instance, named after this type, rather than held in
            // a static field.
            m_log = LogManager.GetLogger(typeof(GetContourLinesCommandStrategy));
        }
    }
}
