/*
 * Applies a template's quantity takeoff task definitions to a task being created. Apply checks the
 * data type, ignores receivers that are not ITaskCreator, and calls ApplyTask. ApplyTask accepts
 * only the QuantityTakeoff task type and initialises a QuantityTakeoffTaskSerializer from the
 * template task definition. It passes the TaskTypeID of each listed definition on as the selection
 * and suggests the tool name from resources as the task name.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using System.Reflection;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class QuantityTakeoffTaskApplier : DataApplier
    {
        #region Private variables

        protected const StringComparison IGNORE_CASE = StringComparison.OrdinalIgnoreCase;

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region DataApplier implementation

        public override void Apply(object data, object receiver)
        {
            m_Log.DebugFormat("Applying Design Task {0}, {1}", data, receiver);

            QuantityTakeoffTaskDefinitions takeoffTaskDefinitions = data as QuantityTakeoffTaskDefinitions;

            if (takeoffTaskDefinitions == null)
                throw new ArgumentException("Is not a QuadriTaskDefinition object.", nameof(data));

            var taskCreator = receiver as ITaskCreator;
            if (taskCreator == null)
                return;

            ApplyTask(takeoffTaskDefinitions, taskCreator, null);
        }

        #endregion

        #region Public methods

        protected virtual void ApplyTask(QuantityTakeoffTaskDefinitions taskDefinitions, ITaskCreator taskCreator, string[] extraMiscFiles)
        {
            if (taskDefinitions == null)
                throw new ArgumentNullException(nameof(taskDefinitions));
            if (taskCreator == null)
                throw new ArgumentNullException(nameof(taskCreator));

            QuantityTakeoffTaskSerializer taskSerializer;
            switch (taskCreator.TaskTypeDefinition.Tag)
            {
                case ("QuantityTakeoff"):
                    taskSerializer = new QuantityTakeoffTaskSerializer();
                    break;
                default:
                    throw new ArgumentException(String.Format("TaskTypeDefinition '{0}' is not supported.", taskCreator.TaskTypeDefinition.Tag), nameof(taskCreator));
            }

            // No folder is given here, unlike the project file appliers, which pass one.
            taskSerializer.InitializeNormal(taskCreator.TemplateTaskDefinition);
            QuadriSelection quadriSelection = new QuadriSelection();
            // An empty definition list leaves the serializer's selection unassigned rather than
            // setting an empty one; TaskDefinitions must not be null, as its Count is read here.
            if (taskDefinitions.TaskDefinitions.Count > 0) {
                foreach (QuadriTaskDefinition quadriTaskDefinition in taskDefinitions.TaskDefinitions) {
                    // Ids are added in list order, one per definition.
                    quadriSelection.ChoosenTaskDefinitionIds.Add(quadriTaskDefinition.TaskTypeID);
                }
                taskSerializer.QuantityTakeoffTaskSelection = quadriSelection;
            }
            taskCreator.SuggestTaskName(Resources.QuantityTakeoffTool);

            // Only the first definition's name is logged.
            if (taskDefinitions.TaskDefinitions.Count > 0)
                m_Log.DebugFormat("Design task applied {0}", taskDefinitions.TaskDefinitions[0].Name);
        }

        /// <summary>
        /// Case-insensitive suffix check of the file name against the extensions; an empty list
        /// gives false.
        /// </summary>
        protected static bool IsLegalFile(FileInfo fileInfo, IEnumerable<string> legalExtensions)
        {
            string fileName = fileInfo.Name;

            return legalExtensions.Any(legalExtension => fileName.EndsWith(legalExtension, StringComparison.OrdinalIgnoreCase));
        }

        #endregion
    }
}
