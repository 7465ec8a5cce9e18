/*
 * Builds an ordered batch run from selected tasks. GetTasks takes an explicit object list, or
 * falls back to the current selection's items. GetOrderedBatchTasks keeps only task definitions
 * whose tag has a registered Execute performer. It then adds each kept task after its
 * predecessors, walking them recursively into one shared linked list.
 */
using Cyvovo.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Novapoint.TaskPerformers
{
    public static class TaskPerformerCommonHelper
    {
        /// <summary>
        /// Returns null when target is neither null nor a List&lt;object&gt;.
        /// </summary>
        public static List<object> GetTasks(object target)
        {
            List<object> taskTypesList = null;

            if (target == null)
            {
                taskTypesList = SelectManager.Instance.CurrentSelection.Select(sItm => sItm.ObjectItem).ToList<object>();
            }
            else if (target is List<object>)
            {
                taskTypesList = target as List<object>;
            }

            return taskTypesList;
        }

        public static LinkedList<QuadriTaskDefinition> GetOrderedBatchTasks(List<object> selectedTaskTypes)
        {
            List<QuadriTaskDefinition> allCheckedBatchTasksList = new List<QuadriTaskDefinition>();

            // Without a registry service no performers can be looked up, so the result is null
            // rather than an empty list.
            if (!(ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry)) is TaskPerformerRegistry tpRegistry))
                return null;

            // Tasks with an empty tag, or with no Execute performer for their tag, are dropped
            // here.
            allCheckedBatchTasksList.AddRange(selectedTaskTypes.OfType<QuadriTaskDefinition>().Select(task => new {task, tag = task.TaskTypeTag})
                    .Where(a => !string.IsNullOrEmpty(a.tag))
                    .Select(a => new {a.task, taskPerformer = tpRegistry.FindTaskPerformer(a.task.TaskTypeTag, Core.TaskPerformerVerb.Execute)})
                .Where(a => a.taskPerformer != null).Select(a => a.task));

            LinkedList<QuadriTaskDefinition> batchTasksOrdered = new LinkedList<QuadriTaskDefinition>();

            foreach (QuadriTaskDefinition t in allCheckedBatchTasksList)
            {
                // Predecessors are added even if they were not selected or filtered; selecting C,
                // whose predecessor B follows A, yields A, B, C.
                AddPredecessorFirst(t, batchTasksOrdered);
            }

            return batchTasksOrdered;
        }

        private static void AddPredecessorFirst(QuadriTaskDefinition task, LinkedList<QuadriTaskDefinition> batchTasksOrdered)
        {
            if (task.Predecessors == null || !task.Predecessors.Any())
            {
                // The Contains check keeps a predecessor shared by several tasks from being listed
                // twice.
                if (!batchTasksOrdered.Contains(task))
                    batchTasksOrdered.AddLast(task);
            }
            else if (task.Predecessors.Any())
            {
                foreach (var p in task.Predecessors)
                {
                    AddPredecessorFirst(p, batchTasksOrdered);
                }
                if (!batchTasksOrdered.Contains(task))
                    batchTasksOrdered.AddLast(task);
            }
        }
    }
}
