/*
 * Answers a GetRoadModelCommand by finding the GEN file recorded in a task's execution properties
 * and returning its path without the extension. ExecuteCommand goes from the current binder to its
 * active model, then resolves the task definition from the command's task GUID. It then asks
 * GetTaskProertyFromProperty for the execution properties that hold a GEN string. The error code
 * starts as SelectionNotPresent and changes to Successfully or FileNotFound only once a non-empty
 * GEN value is found.
 */
using System;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using log4net;
using Cyvovo.Novapoint.Core;
using System.IO;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetRoadModelCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public GetRoadModelCommandStrategy() : base()
        {
            m_log = LogManager.GetLogger(typeof(GetRoadModelCommandStrategy));
        }

        /// <summary>
        /// Any command whose id is not GetRoadModelCommand is ignored, and its result is left
        /// untouched.
        /// </summary>
        public override void ExecuteCommand(ICommand cmd)
        {
            if (cmd.CommandId == CommandIds.GetRoadModelCommand)
            {
                GetRoadModelCommandResult commandResult = cmd.Result;

                Guid activeTaskGuid = ((GetRoadModelCommand)cmd).TaskGUID;
                m_log.DebugFormat("Executing GetRoadModelCommand for task {0}", activeTaskGuid);

                // This is the default outcome: if the binder, active model, task definition or GEN
                // property is missing, the method falls through with this code still set.
                commandResult.ErrorCode = (int)GetRoadModelCommandResult.ErrorCodes.SelectionNotPresent;

                Binder binder = Cyvovo.Novapoint.Novapoint.CurrentBinder;

                if (null != binder)
                {
                    QuadriModel activeModel = binder.ActiveModel;

                    if (null != activeModel)
                    {
                        QuadriTaskDefinition currentTD = HelperMethods.GetTaskDefinitionById(((GetRoadModelCommand)cmd).TaskGUID, activeModel);
                        if (null != currentTD)
                        {
                            // The key passed here must match the one read below, because the
                            // helper returns only property sets that contain it.
                            TaskPropertyHelper roadmodelProperties = GetTaskProertyFromProperty("GEN", currentTD);
                            if (null != roadmodelProperties)
                            {
                                string fileString = roadmodelProperties.get_StringProperties("GEN");
                                if (!string.IsNullOrEmpty(fileString))
                                {
                                    // The path is returned even when the file is missing; only the
                                    // error code tells the two cases apart.
                                    if (File.Exists(fileString))
                                    {
                                        commandResult.ErrorCode = (int)GetRoadModelCommandResult.ErrorCodes.Successfully;

                                    }
                                    else
                                    {
                                        commandResult.ErrorCode = (int)GetRoadModelCommandResult.ErrorCodes.FileNotFound;
                                    }

                                    // Need to get the genfile without the .gen extension
                                    commandResult.RoadModelPath = Path.ChangeExtension(fileString, "");
                                    // ChangeExtension with an empty extension keeps the last
                                    // period, so C:\roads\model.gen becomes C:\roads\model. and
                                    // trimming the dot gives C:\roads\model.
                                    commandResult.RoadModelPath = commandResult.RoadModelPath.TrimEnd(new char[] { '.' });
                                    m_log.DebugFormat("ExecuteCommand Found the GEN property: {0}", commandResult.RoadModelPath);
                                }
                                else
                                {
                                    commandResult.ErrorCode = (int)GetRoadModelCommandResult.ErrorCodes.SelectionNotPresent;
                                    // An empty GEN value returns early, so the closing debug line
                                    // is not logged in this case.
                                    return;
                                }
                            }

                            // This is reached with SelectionNotPresent still set when no execution
                            // carried a GEN property.
                            m_log.DebugFormat("End of GetRoadModelCommand error code {0}", commandResult.ErrorCode); ;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Find genfile name in tasks properties.
        /// </summary>
        /// <param name="selectionPropertyName">GEN</param>
        /// <param name="activeTaskDefinition"></param>
        /// <returns></returns>
        private TaskPropertyHelper GetTaskProertyFromProperty(string selectionPropertyName, QuadriTaskDefinition activeTaskDefinition)
        {
            TaskPropertyHelper properties = null;

            // The last execution takes precedence: when it exists it is the only one checked, and
            // a missing key there yields null without trying older executions.
            QuadriTaskExecution lastExecution = activeTaskDefinition.LastExecution;
            if (null != lastExecution)
            {
                properties = lastExecution.Properties;
                if (null != properties)
                {
                    if (!properties.ContainsStringProperty(selectionPropertyName))
                    {
                        properties = null;
                    }
                }

            }

            // Try find it in another execution
            else
            {
                // With no last execution, executions are scanned in enumeration order; the first
                // whose properties contain the key is returned, or null if none does.
                foreach (QuadriTaskExecution execution in activeTaskDefinition.Executions)
                {
                    properties = execution.Properties;
                    if (null != properties)
                    {
                        if (properties.ContainsStringProperty(selectionPropertyName))
                        {
                            break;
                        }
                        else
                        {
                            properties = null;
                        }
                    }
                }
            }

            return properties;
        }

    }
}
