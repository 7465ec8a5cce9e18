using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using static Cyvovo.Novapoint.Novapoint;
using log4net;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GenericFeatureToTempQuadriCommandStrategy : SpatialAttributeReader
    {
        protected ILog m_log;

        public GenericFeatureToTempQuadriCommandStrategy()
            : base()
        {
            // Derives from SpatialAttributeReader. The logger is created once per instance rather
            // than per command and carries this type's name.
            m_log = LogManager.GetLogger(typeof(GenericFeatureToTempQuadriCommandStrategy));
        }
    }
}
