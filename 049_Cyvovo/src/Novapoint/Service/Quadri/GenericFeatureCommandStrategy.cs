using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Core;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GenericFeatureCommandStrategy : SpatialAttributeReader
    {
        protected ILog m_log;

        public GenericFeatureCommandStrategy()
            : base()
        {
            // Unlike most strategies here, this one derives from SpatialAttributeReader; its
            // logger is still keyed to this type alone.
            m_log = LogManager.GetLogger(typeof(GenericFeatureCommandStrategy));
        }
    }
}
