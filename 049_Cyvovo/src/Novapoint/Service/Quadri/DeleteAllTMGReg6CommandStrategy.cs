/*
 * Server command strategy whose constructor fetches a log4net logger for this type and keeps it in
 * m_log.
 */
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
  public class DeleteAllTMGReg6CommandStrategy : ServerCommandInvokerStrategy
  {
    protected ILog m_log;

    public DeleteAllTMGReg6CommandStrategy()
    {
      m_log = LogManager.GetLogger(typeof(DeleteAllTMGReg6CommandStrategy));
    }
  }
}
