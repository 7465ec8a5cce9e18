/*
 * Declares a strategy class derived from SpatialAttributeReader; its constructor runs the base
 * constructor and then assigns a log4net logger named after this type.
 */
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Core;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using System.CodeDom;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetFeatureIdFromGuidCommandStrategy : SpatialAttributeReader
    {
        /// <summary>
        /// Logger set once per instance and keyed to this class; protected so subclasses use the
        /// same logger.
        /// </summary>
        protected ILog m_log;
        public GetFeatureIdFromGuidCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetFeatureIdFromGuidCommandStrategy));
        }
    }
}
