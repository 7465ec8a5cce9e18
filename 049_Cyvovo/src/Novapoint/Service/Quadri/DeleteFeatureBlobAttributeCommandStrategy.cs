/*
 * Server command strategy whose only shown member is a constructor fetching a log4net logger for
 * its type into m_log.
 */
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;


namespace Cyvovo.Novapoint.Service.Quadri
{
  public class DeleteFeatureBlobAttributeCommandStrategy : ServerCommandInvokerStrategy
  {
    protected ILog m_log;

    public DeleteFeatureBlobAttributeCommandStrategy()
    {
      m_log = LogManager.GetLogger(typeof(DeleteFeatureBlobAttributeCommandStrategy));
    }
  }
}
