/*
 * Server command strategy whose constructor obtains a log4net logger named after its own type and
 * stores it in m_log.
 */
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Quadri;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
  public class DeleteAlignmentCommandStrategy : ServerCommandInvokerStrategy
  {
    
    protected ILog m_log;

    public DeleteAlignmentCommandStrategy()
    {
      m_log = LogManager.GetLogger(typeof(DeleteAlignmentCommandStrategy));
    }
  }
}
