/*
 * Server command strategy whose constructor obtains a log4net logger named after its own type and
 * stores it in m_log.
 */
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
  /// <summary>
  /// Creates a temporary copy of current quadri. 
  /// </summary>
  public class CopyTempQuadriCommandStrategy : ServerCommandInvokerStrategy
  {
    protected ILog m_log;

    public CopyTempQuadriCommandStrategy()
    {
      m_log = LogManager.GetLogger(typeof(CopyTempQuadriCommandStrategy));
    }
  }
}
