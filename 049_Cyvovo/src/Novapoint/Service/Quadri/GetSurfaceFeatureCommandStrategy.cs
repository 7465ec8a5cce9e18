/*
 * Resolves a task definition by GUID within a Quadri model and loads the features from that task's
 * latest execution. The caller then gets a feature set or null. GetResultFeaturesFromTask finds
 * the task and hands it to GetResultFeatures. Null comes back when the GUID matches no task, when
 * the task has no executions, or when its last execution has no result query. Disposal releases
 * nothing of its own.
 */
using System;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service;
using Cyvovo.Core.Math;
using Cyvovo.Core;
using log4net;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetSurfaceFeatureCommandStrategy : ServerCommandInvokerStrategy, IDisposable
    {
        #region Attributes
        protected ILog m_log = null;
        #endregion
        public GetSurfaceFeatureCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetSurfaceFeatureCommandStrategy));
        }

        #region Private methods

        #region GetResultFeatures

        /// <summary>
        /// Null from the lookup is passed straight back, so callers must handle null for an unknown
        /// GUID as well as for a task with no result.
        /// </summary>
        private QuadriFeatureSet GetResultFeaturesFromTask(Guid taskGUID, QuadriModel model)
        {
            
            QuadriTaskDefinition taskDefinition = HelperMethods.GetTaskDefinitionById(taskGUID, model);
            if (null == taskDefinition)
            {
                return null;
            }
            return GetResultFeatures(taskDefinition);
        }

        /// <summary>
        /// Reads only LastExecution; earlier executions are ignored, and the Count check comes
        /// first so LastExecution is never read on a task that has never run.
        /// </summary>
        private QuadriFeatureSet GetResultFeatures(QuadriTaskDefinition taskDefinition)
        {
            QuadriFeatureQuery query;
            QuadriFeatureSet result = null;
            if (0 != taskDefinition.Executions.Count)
            {
                query = taskDefinition.LastExecution.ResultQuery;
                if (null != query)
                {
                    result = taskDefinition.Model.Project.GetFeatures(query, true);
                }
            }
            return result;
        }
        #endregion
        #endregion
        #region IDisposable Members

        #region Implementation of IDisposable

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
        }

        public sealed override void Dispose()
        {
            // Calls the empty hook with disposing set to true, then suppresses finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #endregion
    }
}
