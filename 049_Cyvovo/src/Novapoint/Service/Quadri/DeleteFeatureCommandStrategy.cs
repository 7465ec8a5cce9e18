/*
 * Command strategy derived from SpatialAttributeReader whose constructor obtains a log4net logger
 * named after its own type into m_log.
 */
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
  public class DeleteFeatureCommandStrategy : SpatialAttributeReader
  {
    protected ILog m_log;

    public DeleteFeatureCommandStrategy()
    {
      m_log = LogManager.GetLogger(typeof(DeleteFeatureCommandStrategy));
    }
  }
}
