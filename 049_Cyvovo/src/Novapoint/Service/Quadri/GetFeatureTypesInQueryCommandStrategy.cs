/*
 * Declares a SpatialAttributeReader subclass that, once constructed, holds a log4net logger named
 * after this class.
 */
using Cyvovo.Core;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using ULog = log4net.ILog;
using log4net;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetFeatureTypesInQueryCommandStrategy : SpatialAttributeReader
    { 
        /// <summary>
        /// Logger keyed to this type, assigned after the base constructor; protected for
        /// subclasses.
        /// </summary>
        protected ILog m_log;
        public GetFeatureTypesInQueryCommandStrategy()
            : base()
        {            
            m_log = LogManager.GetLogger(typeof(GetFeatureTypesInQueryCommandStrategy));
        }
    }
}
