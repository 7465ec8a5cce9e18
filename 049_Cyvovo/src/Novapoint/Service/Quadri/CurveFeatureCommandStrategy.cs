/*
 * Command strategy built on SpatialAttributeReader whose constructor obtains a log4net logger
 * named after this type into m_log.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Quadri;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
  public class CurveFeatureCommandStrategy : SpatialAttributeReader
  {
    protected ILog m_log;

    public CurveFeatureCommandStrategy()
    {
      m_log = LogManager.GetLogger(typeof(CurveFeatureCommandStrategy));
    }
  }
}
