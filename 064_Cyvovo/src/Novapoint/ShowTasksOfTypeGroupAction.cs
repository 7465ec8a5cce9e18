/*
 * Group action whose base class builds one sub-action for each task type definition; a sub-action
 * built with null stands for all task types and uses the id __ALL__. A sub-action accepts a
 * QuadriModel or a QuadriTaskType, whose Model is then used, picks the model's task definitions,
 * all of them or only those whose tag matches, shows their TaskTypeID values in a dialog and then
 * records a usage report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Forms;
using Cyvovo.Novapoint.Properties;
using ShowSuccessorTasksDialog = Cyvovo.Beldalio.Forms.ShowSuccessorTasksDialog;

namespace Cyvovo.Novapoint
{
  public sealed class ShowTasksOfTypeGroupAction : ByTaskTypeDefinitionGroupActionBase
  {
    public ShowTasksOfTypeGroupAction()
      : base(typeof(ShowTasksOfTypeGroupAction).FullName, true)
    {
      Sort = true;
      Text = Resources.ShowTasksOfTypeGroupAction_Text;
      ToolTip = Resources.ShowTasksOfTypeGroupAction_Tooltip;
    }

    protected override ActionBase CreateSubAction(TaskTypeDefinition taskTypeDefinition)
    {
      return new SubAction(taskTypeDefinition);
    }

    public sealed class SubAction : ActionBase
    {
      public SubAction(TaskTypeDefinition taskTypeDefinition)
        : base((taskTypeDefinition != null) ? taskTypeDefinition.Tag : "__ALL__")
      {
        TaskTypeDefinition = taskTypeDefinition;
        if (taskTypeDefinition != null)
        {
          Text = taskTypeDefinition.Name;
          Icons = IconHandler.CreateFromSingleImage(taskTypeDefinition.Icon);
          ToolTip = string.Format(Resources.ShowTasksOfTypeGroupAction_SubAction_Tooltip, taskTypeDefinition.Name);
        }
        else
        {
          Text = Resources.ShowTasksOfTypeGroupAction_SubActionAny_Text;
          ToolTip = Resources.ShowTasksOfTypeGroupAction_SubActionAny_Tooltip;
        }
      }

      /// <summary>
      /// Null means the sub-action covers every task type.
      /// </summary>
      public TaskTypeDefinition TaskTypeDefinition { get; }

      public override void Execute()
      {
        throw new InvalidOperationException("Can not Execute a ShowTasksOfType action without a target.");
      }

      public override void Execute(object target)
      {
        if (target == null)
        {
          throw new ArgumentNullException("target");
        }
        // A QuadriTaskType target is resolved to its owning model; anything else, or a task type
        // without a model, is rejected.
        var model = target as QuadriModel;
        if (model == null)
        {
          var quadriTaskType = target as QuadriTaskType;
          if (quadriTaskType != null)
          {
            model = quadriTaskType.Model;
          }
          if (model == null)
          {
            throw new ArgumentException("No QuadriModel provided in target", "target");
          }
        }
        IEnumerable<QuadriTaskDefinition> e;
        string description;
        string title;
        if (TaskTypeDefinition == null)
        {
          e = model.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>();
          title = Resources.ShowTasks_DialogTitle;
          description = string.Format(Resources.ShowTasks_Dialog_Description, model.Name);
        }
        else
        {
          // Lazy query, so the task index is read only when the dialog enumerates the ids.
          e = from t in model.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>()
              where t.TaskTypeTag == TaskTypeDefinition.Tag
              select t;
          title = string.Format(Resources.ShowTasksOfTypeDialog_Title, TaskTypeDefinition.Name);
          description = string.Format(Resources.ShowTasksOfTypeDialog_Description, TaskTypeDefinition.Name, model.Name);
        }
        // The dialog receives only the TaskTypeID of each task definition, not the definitions
        // themselves.
        ShowSuccessorTasksDialog.ShowTasks(model, title, description, from t in e
                                                                     select t.TaskTypeID,
          ApplicationBase.Instance.MainForm);
        ActionReport.InitiateUsageReport(m_AnalyticsService, FullId, "", "", "");
      }

      public override bool IsAllowedToRun(object target)
      {
        if (!base.IsAllowedToRun(target))
        {
          return false;
        }
        var quadriModel = target as QuadriModel;
        if (quadriModel == null)
        {
          var quadriTaskType = target as QuadriTaskType;
          if (quadriTaskType != null)
          {
            quadriModel = quadriTaskType.Model;
          }
          if (quadriModel == null)
          {
            return false;
          }
        }
        // The all-types sub-action is enabled for any resolvable model, even one with no tasks. A
        // typed one needs at least one task of that tag with a parent folder, whereas Execute
        // lists matching tasks whether they have a parent folder or not.
        return TaskTypeDefinition == null || quadriModel.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>().Any(t => t.TaskTypeTag == TaskTypeDefinition.Tag && t.ParentFolder != null);
      }
    }
  }
}
