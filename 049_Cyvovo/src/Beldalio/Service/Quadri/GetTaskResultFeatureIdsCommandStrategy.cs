/*
 * Derives from ServerCommandInvokerStrategy, creates a type-named logger and provides a private
 * helper that fetches the feature set produced by a task definition's most recent execution.
 */
using log4net;
using Cyvovo.Beldalio.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Beldalio.Service.Quadri;
using System;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Service.Quadri
{
    public class GetTaskResultFeatureIdsCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public GetTaskResultFeatureIdsCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetTaskResultFeatureIdsCommandStrategy));
        }
                
        /// <summary>
        /// Returns null when the task has never run or its last execution has no result query;
        /// otherwise it runs that query against the project of the task's model.
        /// </summary>
        private QuadriFeatureSet GetResultFeatures(QuadriTaskDefinition taskDefinition)
        {
            QuadriFeatureSet features = null;
            if (0 != taskDefinition.Executions.Count)
            {
                QuadriFeatureQuery query = taskDefinition.LastExecution.ResultQuery;
                if (null != query)
                {
                    features = taskDefinition.Model.Project.GetFeatures(query);
                }
            }
            return features;
        }
    }
}
