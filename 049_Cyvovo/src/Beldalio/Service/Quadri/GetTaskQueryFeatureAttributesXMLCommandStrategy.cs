/*
 * Derives from ServerCommandInvokerStrategy and only creates a log4net logger named after its
 * type. Unlike the other strategies here, it exposes that logger as a public field.
 */
using log4net;
using Cyvovo.Beldalio.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Core;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Service.Commands.Errors;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Beldalio.Service.Quadri
{
    public class GetTaskQueryFeatureAttributesXMLCommandStrategy : ServerCommandInvokerStrategy
    {
        public ILog m_log;
        public GetTaskQueryFeatureAttributesXMLCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetTaskQueryFeatureAttributesXMLCommandStrategy));
        }
    }    
}
