/*
 * Declares a strategy class based on ServerCommandInvokerStrategy whose constructor only obtains a
 * log4net logger keyed to this class.
 */
using ULog = log4net.ILog;
using log4net;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetFeatureBlobAttributeCommandStrategy:ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Logger named after this type, so its output can be filtered separately; protected for
        /// subclasses.
        /// </summary>
        protected ILog m_log;
        public GetFeatureBlobAttributeCommandStrategy()
            : base()
        {            
            m_log = LogManager.GetLogger(typeof(GetFeatureBlobAttributeCommandStrategy));
        }
    }
}
