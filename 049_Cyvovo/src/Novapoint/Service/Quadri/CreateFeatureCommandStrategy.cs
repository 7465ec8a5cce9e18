/*
 * Server command strategy whose only shown member is a constructor that fetches a log4net logger
 * for this type into m_log.
 */
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{

  /// <summary>
  /// Implements a create feature command.
  /// </summary>
  public class CreateFeatureCommandStrategy : ServerCommandInvokerStrategy
  {
    protected ILog m_log;

    public CreateFeatureCommandStrategy()
    {
      m_log = LogManager.GetLogger(typeof(CreateFeatureCommandStrategy));
    }
  }
}
