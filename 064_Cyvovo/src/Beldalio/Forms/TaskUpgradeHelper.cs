/*
 * Tracks, for each reference task definition, a list of related task definitions. Entries are
 * keyed by TaskTypeID in a dictionary, while a parallel list keeps the reference definitions in
 * the order they were first registered. AddReference and GetRelationTasks create entries on
 * demand, and RemoveReference drops them from both collections.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Forms
{
    internal class TaskRelationItem
    {
        private QuadriTaskDefinition _reference;

        public QuadriTaskDefinition Reference { get { return _reference; } }
        private List<QuadriTaskDefinition> _taskRelations = new List<QuadriTaskDefinition>();
        public List<QuadriTaskDefinition> TaskRelations { get { return _taskRelations; } }

        public TaskRelationItem(QuadriTaskDefinition referenceTask)
        {
            _reference = referenceTask;
        }

    }
    internal class TaskRelationManager
    {
        private List<QuadriTaskDefinition> _referenceTask = new List<QuadriTaskDefinition>();
        private Dictionary<int, TaskRelationItem> _taskRelation = new Dictionary<int, TaskRelationItem>();

        public List<QuadriTaskDefinition> AlignmentReferenceTasks { get { return _referenceTask; } }



        /// <summary>
        /// Works as get-or-create: a reference whose TaskTypeID is already known returns the
        /// existing entry, and that entry's Reference remains the definition that first created it.
        /// </summary>
        public TaskRelationItem GetRelationTasks(QuadriTaskDefinition reference)
        {
            TaskRelationItem result = null;
            if (_taskRelation.ContainsKey(reference.TaskTypeID))
            {
                result = _taskRelation[reference.TaskTypeID];
            }
            else
            {
                result = new TaskRelationItem(reference);
                _taskRelation.Add(reference.TaskTypeID, result);
                _referenceTask.Add(reference);
            }
            return result;
        }

        /// <summary>
        /// Without relationTask the call only makes sure the entry exists; a relation task already
        /// in the list is not added a second time.
        /// </summary>
        public TaskRelationItem AddReference(QuadriTaskDefinition reference, QuadriTaskDefinition relationTask = null)
        {
            TaskRelationItem result = GetRelationTasks(reference);
            if (relationTask != null && !result.TaskRelations.Contains(relationTask))
            {
                result.TaskRelations.Add(relationTask);
            }
            return result;

        }

        /// <summary>
        /// Returns null when no entry has that TaskTypeID; otherwise it returns the removed entry
        /// with its relations still attached.
        /// </summary>
        public TaskRelationItem RemoveReference(QuadriTaskDefinition reference)
        {
            TaskRelationItem result = null;
            if (_taskRelation.ContainsKey(reference.TaskTypeID))
            {
                result = _taskRelation[reference.TaskTypeID];
                _taskRelation.Remove(reference.TaskTypeID);
                _referenceTask.Remove(reference);
            }
            return result;
        }

    }
}
