/*
 * Loads the features produced by the most recent run of a Quadri task definition, building on the
 * spatial attribute reading it inherits. The only helper returns null when the task has never run
 * or its last run kept no result query. Disposal adds no cleanup of its own.
 */
#region Using Directives

using System;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Model;
using log4net;
using nvdb;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.LinearReferences;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Service.Server;
#endregion

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetResultFromTaskDefinitionCommandStrategy : SpatialAttributeReader, IDisposable
    {
        #region Attributes
        protected ILog m_log = null;
        #endregion

        public GetResultFromTaskDefinitionCommandStrategy()
            : base()
        {
            // The logger is keyed by this exact type, so subclasses also log under this class's
            // name.
            m_log = LogManager.GetLogger(typeof(GetResultFromTaskDefinitionCommandStrategy));
        }

        #region Private methods
        #region GetResultFeatures
        /// <summary>
        /// Returns null when Executions is empty or the last execution has no ResultQuery;
        /// otherwise the task's owning project evaluates that query, with the second argument
        /// passed as true.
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

        /// <summary>
        /// Runs the empty Dispose(true) hook and stops the runtime from finalizing this object.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #endregion
    }
}
