/*
 * Command strategy derived from SpatialAttributeReader; its constructor fetches a log4net logger
 * for its own type into m_log.
 */
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
  public class CreateSurfaceAssociationsCommandStrategy : SpatialAttributeReader
  {
    protected ILog m_log;

    public CreateSurfaceAssociationsCommandStrategy()
    {
      m_log = LogManager.GetLogger(typeof(CreateSurfaceAssociationsCommandStrategy));
    }
  }
}
