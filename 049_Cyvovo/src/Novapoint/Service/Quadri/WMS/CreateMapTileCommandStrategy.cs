/*
 * FindTask resolves a path separated by slashes or backslashes, such as "Maps/Tiles/Overview",
 * starting from the model's task root. Each leading token must name a subfolder, and the last must
 * name a PLAN_PRESENTATION task in the final folder. Empty tokens are dropped, and an empty path,
 * a missing folder or no matching task all yield null.
 */
using log4net;
using System;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri.WMS
{
  public class CreateMapTileCommandStrategy : ServerCommandInvokerStrategy
  {
    protected ILog m_log;

    public CreateMapTileCommandStrategy()
    {
      m_log = LogManager.GetLogger(typeof(CreateMapTileCommandStrategy));
    }

    protected QuadriTaskDefinition FindTask(QuadriModel model, string taskPathAndName)
    {
      QuadriTaskDefinition quadriTask = null;

      char[] separator = new char[] { '\\', '/' };
      var taskTocken = taskPathAndName.Split(separator, StringSplitOptions.RemoveEmptyEntries);
      if (0 == taskTocken.Length)
      {
        return null;
      }

      var taskFolder = model.TaskRoot;
      for (int i = 0; i < taskTocken.Length - 1; i++)
      {
        var forder = taskFolder.FindSubTaskFolder(taskTocken[i]);
        if(null==forder)
        {
          return null;
        }
        taskFolder = forder;
      }

      var taskName = taskTocken[taskTocken.Length - 1];
      // The first task in the folder with both the right tag and the right name is returned.
      foreach (var task in taskFolder.SubTaskTypes)
      {
        quadriTask = task as QuadriTaskDefinition;
        if (null != quadriTask && "PLAN_PRESENTATION" == quadriTask.TaskTypeTag)
        {
          if (quadriTask.Name == taskName)
          {
            return quadriTask;
          }
        }
      }

      return null;
    }
  }
}
