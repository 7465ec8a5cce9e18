/*
 * Declares a SpatialAttributeReader subclass whose constructor, after the base constructor,
 * obtains a log4net logger for its own type.
 */
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Core;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Core.Model;
using Cyvovo.Core;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetFeatureNameGuidPhaseCommandStrategy : SpatialAttributeReader
    {
        /// <summary>
        /// Per-type logger, so output from this reader can be filtered on its own.
        /// </summary>
        protected ILog m_log;
        public GetFeatureNameGuidPhaseCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetFeatureNameGuidPhaseCommandStrategy));
        }
    }
}
