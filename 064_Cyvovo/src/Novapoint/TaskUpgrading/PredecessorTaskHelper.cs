/*
 * Builds comma-separated name strings for tasks that still need upgrading, checks whether a task's
 * predecessors match an expected set, and replaces a task's predecessors. GetName is the core: it
 * gives a task's own name only when a newer version exists or some predecessor needs upgrade. For
 * a task tagged "Collection" it instead gives the names of the tasks chosen in the task's last
 * execution, each again passed through GetName. The two VerifiesPredecessor overloads compare by
 * TaskTypeID. The two UpdatePredecessor overloads clear the old links first and then return the
 * names of the predecessors they added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.TaskUpgrading {
	class PredecessorTaskHelper {

		private static ILog Log { get; } = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Builds a comma-separated list of the names of the tasks in the folder that need upgrading
		/// </summary>
		private static String GetNames(ITaskFolder taskFolder) {
			string names = "";
			taskFolder.ForEachTaskDefinition(task => {
				names += (names.Length > 0 ? ", " : "") + GetName(task);
			});

			return names;
		}

		/// <summary>
		/// Loads the selection saved in the task's last execution, looks up each chosen id in the
		/// model's task index, skips ids that are not found, and joins what GetName returns for the
		/// rest.
		/// </summary>
		private static String GetTaskNameInCollection(QuadriTaskDefinition task) {
			var deserializer = new CollectionTaskSerializer();
			deserializer.Initialize(task.LastExecution);

			var chosenTaskId = deserializer.Selection.ChoosenTaskDefinitionIds;
			var names = "";
			foreach (var taskId in chosenTaskId) {
				var taskDef = task.Model.TaskTree.TaskIndex.FindTaskDefinition(taskId);
				if (taskDef != null) {
					names += (names.Length > 0 ? ", " : "") + GetName(taskDef);
				}
			}
			return names;
		}

		/// <summary>
		/// A non-collection task gives its name only when it is not upgraded and an empty string
		/// otherwise; a "Collection" task is always expanded through its chosen tasks, whatever its
		/// own version state.
		/// </summary>
		private static String GetName(QuadriTaskDefinition task) {
			bool isNotUpgraded = task != null && (task.GetTaskVersionState() == TaskVersionState.NewerVersionExists || task.AnyPredecessorRequiresUpgrade());
			if (task.TaskTypeTag == "Collection")
				return GetTaskNameInCollection(task);
			return isNotUpgraded ? task.Name : "";
		}

        /// <summary>
        /// Null entries are skipped and every other predecessor goes through GetName, so an empty
        /// collection yields an empty string.
        /// </summary>
        public static String BuildPredecessorNames(ICollection<QuadriTaskDefinition> predecessors)
        {
			string names = "";
            foreach (var predecessor in predecessors)
            {
                if (predecessor != null)
                {
					names += (names.Length > 0 ? ", " : "") + GetName(predecessor);
                }
            }
            return names;
		}

        /// <summary>
        /// Passes only when the predecessors' TaskTypeID values equal the expected values as a
        /// multiset. Example: expected {5,5,7} against types 5,7,7 gives equal counts, then 5 and 7
        /// are removed, and the second 7 is not found, so the result is false.
        /// </summary>
        public static Boolean VerifiesPredecessor(QuadriTaskDefinition taskDefinition, ICollection<int> expectPredecessorTaskIds)
        {
			if (expectPredecessorTaskIds.Count != taskDefinition.Predecessors.Count)
				return false;
            // The working copy is consumed by Remove, so the caller's collection is left untouched
            // and duplicates must match in number.
            List<int> ePreds = new List<int>(expectPredecessorTaskIds);

            foreach (QuadriTaskDefinition predecessor in taskDefinition.Predecessors)
            {
                if (!ePreds.Contains(predecessor.TaskTypeID))
                    return false;
                ePreds.Remove(predecessor.TaskTypeID);
			}
			return true;
        }

        /// <summary>
        /// The expected list is built from each definition's TaskTypeID, so two different tasks of
        /// the same type count as the same entry.
        /// </summary>
        public static Boolean VerifiesPredecessor(QuadriTaskDefinition taskDefinition, ICollection<QuadriTaskDefinition> expectPredecessors)
        {
			if (expectPredecessors.Count != taskDefinition.Predecessors.Count)
				return false;
			List<int> ePreds = new List<int>();
			foreach(var p in expectPredecessors){
				ePreds.Add(p.TaskTypeID);
			}

            foreach (QuadriTaskDefinition predecessor in taskDefinition.Predecessors)
            {
                if (!ePreds.Contains(predecessor.TaskTypeID))
                    return false;
                ePreds.Remove(predecessor.TaskTypeID);
			}
			return true;
        }

		/// <summary>
		/// Every current predecessor is removed before any new one is added. Ids missing from the
		/// model's task index are skipped and left out of the returned names, which follow the
		/// order of the given ids.
		/// </summary>
		public static String UpdatePredecessor(QuadriTaskDefinition taskDefinition, ICollection<int> newPredecessorTaskIds)
		{
			var oldpreds = taskDefinition.Predecessors;
			foreach (QuadriTaskDefinition pred in oldpreds)
			{
				taskDefinition.RemovePredecessor(pred);
			}

			string names = "";
			foreach (int taskId in newPredecessorTaskIds)
			{
				QuadriTaskDefinition newpred = taskDefinition.Model.TaskTree.TaskIndex.FindTaskDefinition(taskId);
				if (newpred != null)
				{
					taskDefinition.AddPredecessor(newpred);
					names += (names.Length > 0 ? ", " : "") + newpred.Name;
				}
			}

			return names;
		}

		/// <summary>
		/// Same as the id overload, except that definitions are used directly and null entries are
		/// skipped.
		/// </summary>
		public static String UpdatePredecessor(QuadriTaskDefinition taskDefinition, ICollection<QuadriTaskDefinition> newPredecessors)
		{
			var oldpreds = taskDefinition.Predecessors;
			foreach (QuadriTaskDefinition pred in oldpreds)
			{
				taskDefinition.RemovePredecessor(pred);
			}

			string names = "";
			foreach (QuadriTaskDefinition newpred in newPredecessors)
			{
				if (newpred != null)
				{
					taskDefinition.AddPredecessor(newpred);
					names += (names.Length > 0 ? ", " : "") + newpred.Name;
				}
			}

			return names;
		}
	}
}
