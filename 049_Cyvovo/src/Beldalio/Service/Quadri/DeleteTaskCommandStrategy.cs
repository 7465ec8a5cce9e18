using System;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Beldalio.Configuration;
using Cyvovo.Beldalio.Service.Shared;
using Cyvovo.Beldalio.Core;
using quadlib = Cyvovo.Beldalio.Core;

namespace Cyvovo.Beldalio.Service.Quadri
{
	/// <summary>
	/// This is the command strategy that is executed when a <see cref="DeleteTaskCommand"/> is sent to the server from the client.
	/// </summary>
	public partial class DeleteTaskCommandStrategy : ServerCommandInvokerStrategy, IDisposable
	{
        #region class methods

        protected log4net.ILog m_log;

        /// <summary>
        /// Initializes a new instance of the DeleteTaskCommandStrategy class.
        /// </summary>
        public DeleteTaskCommandStrategy()
        {
            m_log = log4net.LogManager.GetLogger(typeof(DeleteTaskCommandStrategy));
        }

        private void DisposeManagedResources()
        {
            ReleaseUnmanagedResources();
        }

        private void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// Deletes the result features from the Quadri database of the last task execution in the specifed task definition.
        /// </summary>
        /// <param name="taskDefinition"></param>
        /// <returns></returns>
        private bool DeleteLastTaskResultFeatures(quadlib.QuadriTaskDefinition taskDefinition)
        {
            // With no executions there is nothing to delete, so this returns true and
            // LastExecution is never read.
            if (taskDefinition.Executions.Count > 0)
            {
                try
                {
                    quadlib.QuadriTaskExecution lastExecution = taskDefinition.LastExecution;
                    if (null != (object)lastExecution.ResultQuery)
                    {
                        // Features and net elements are cleared in that order; if the feature step
                        // throws, the net element step is skipped.
                        quadlib.QuadriFeatureSet features = taskDefinition.Model.Project.GetFeatures(lastExecution.ResultQuery, true);
                        if (null != (object)features)
                        {
                            features.DeleteFeatures();
                        }
                        // The result query is replaced by a query on the same model with SelectAll
                        // off, so the execution no longer points at the deleted features.
                        quadlib.QuadriFeatureQuery emptyQuery = new quadlib.QuadriFeatureQuery(taskDefinition.Model.ModelId);
                        emptyQuery.SelectAll = false;
                        lastExecution.ResultQuery = emptyQuery;
                    }
                    if (null != (object)lastExecution.NetElementResultQuery)
                    {
                        quadlib.QuadriNetElementSet netElements = taskDefinition.Model.Project.GetNetElements(lastExecution.NetElementResultQuery, true);
                        if (null != (object)netElements)
                        {
                            netElements.DeleteNetElements();
                        }
                        // This is the net element counterpart of the query reset above.
                        quadlib.QuadriNetElementQuery emptyNetElementQuery = new quadlib.QuadriNetElementQuery(taskDefinition.Model.ModelId);
                        emptyNetElementQuery.SelectAll = false;
                        lastExecution.NetElementResultQuery = emptyNetElementQuery;
                    }
                }
                catch (quadlib.QuadriModelException ex)
                {
                    // Only QuadriModelException is caught and logged here; other exceptions reach
                    // the caller.
                    m_log.ErrorFormat("DeleteTaskCommandStrategy::DeleteLastTaskResultFeatures: {0}", ex.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes the last task execution from the specied task definition.
        /// </summary>
        /// <param name="taskDefinition">The task definition for which the last task execution should be deleted.</param>
        /// <returns>True if a task execution was deleted, false otherwise.</returns>
        private bool DeleteLastTaskExecution(quadlib.QuadriTaskDefinition taskDefinition)
        {
            bool deleted = false;
            if (taskDefinition.Executions.Count > 0)
            {
                // The handler is attached only around DeleteTaskExecution, so
                // OnTaskExecutionRemoved runs just for this removal and not for later ones on the
                // same definition.
                taskDefinition.ExecutionRemoved += OnTaskExecutionRemoved;
                // The execution is deleted whatever this returns; a failure here is only logged
                // inside.
                DeleteLastTaskResultFeatures(taskDefinition);
                deleted = taskDefinition.DeleteTaskExecution(taskDefinition.LastExecution.ID);
                taskDefinition.ExecutionRemoved -= OnTaskExecutionRemoved;
            }
            return deleted;
        }

        /// <summary>
        /// Delete the specified task definition.
        /// </summary>
        /// <param name="taskDefinition"></param>
        private void DeleteTaskDefinition(quadlib.QuadriTaskDefinition taskDefinition)
        {
            taskDefinition.Delete();
        }

        /// <summary>
        /// Called when a task execution is about to be removed.
        /// </summary>
        /// <param name="sender">Standard.</param>
        /// <param name="arg">An argument holding information about the affected task execution.</param>
        /// <notes>
        /// This method ensures that all features created by the specifed task execution are removed as well.
        /// </notes>
        private void OnTaskExecutionRemoved(object sender, quadlib.QuadriTaskExecutionEventArgs arg)
        {
            // Both native pointers are taken from the affected execution, so every feature of that
            // execution's task set is removed from its own project.
            IntPtr taskSetPtr = arg.AffectedTaskExecution.TaskSetPtr;
            IntPtr projectPtr = arg.AffectedTaskExecution.Model.Project.ProjectPtr;
            deleteTaskAllFeatures(projectPtr, taskSetPtr);
        }

        /// <summary>
        /// Disposes resources, optionally using the dispose pattern.
        /// </summary>
        /// <param name="disposing">If disposing equals true, dispose all managed resources.</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeManagedResources();
            }
            else
            {
                ReleaseUnmanagedResources();
            }
        }

        /// <summary>
        /// Sealed, so subclasses change cleanup by overriding Dispose(bool) instead.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
