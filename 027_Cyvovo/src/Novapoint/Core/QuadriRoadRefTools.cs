/*
 * Holds a class logger and a native road-reference tools pointer that starts out null.
 */
using nvdb;

namespace Cyvovo.Novapoint.Core
{
  public class QuadriRoadRefTools : QuadriPooledObject
  {
    private static log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(QuadriRoadRefTools));

    private unsafe RoadRefTools* m_NativeRoadRefTools = null;
  }
}
