/*
 * Action method that creates a task definition of the type named by a tag in the active model's
 * task root and then runs the Link verb on it. If any piece is missing (empty tag, no binder,
 * model, task root, registry service or matching type), it returns without doing anything. The
 * companion check enables the action only when a task root exists and no comprehensive tool is
 * active.
 */
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint
{
  public static class NewTaskDefinitionAction
  {
    [ActionMethod("CreateNewTaskDefinition", "Create a new task definition from a task tag", "CanCreateNewTaskDefinition")]
    public static void CreateNewTaskDefinition(string taskTag)
    {
      if (string.IsNullOrEmpty(taskTag))
      {
        return;
      }
      var binder = Novapoint.CurrentBinder;
      var quadriModel = binder?.ActiveModel;
      var taskFolder = quadriModel?.TaskRoot;
      if (taskFolder == null)
      {
        return;
      }

      var servie = ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
      var performerService = servie as TaskPerformerRegistry;
      if (performerService == null)
        return;
      var ttd = performerService.FindTaskTypeDefinition(taskTag);
      if (ttd == null)
      {
        return;
      }

      var task = taskFolder.CreateTaskDefinition(ttd, ttd.Name);
      // The new task definition is kept even when linking is not allowed; only the Link step is
      // skipped.
      if (!TaskActions.CanPerformTask(task, TaskPerformerVerb.Link))
        return;

      TaskActions.PerformTask(task, TaskPerformerVerb.Link);
    }

    public static bool CanCreateNewTaskDefinition()
    {
      ITaskFolder taskFolder = null;
      var binder = Novapoint.CurrentBinder;
      if (binder != null)
      {
        var quadriModel = binder.ActiveModel;
        if (quadriModel != null)
        {
          taskFolder = quadriModel.TaskRoot;
        }
      }
      return taskFolder != null && Novapoint.Instance.ToolManager.ActiveComprehensiveTool == null;
    }
  }
}
