/*
 * Turns a "QuadriDcmPreview" task into a query over its preview model. It rebuilds the tool
 * options from the task's settings, has the preview model manager download the data if the local
 * cache is missing, gets or creates the model, and returns the model's first default query.
 */
namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    using System;
    using System.Linq;
    using System.Reflection;
    using Cyvovo.Core.Model;
    using Cyvovo.Core.Tools;
    using Cyvovo.Novapoint.Core;
    using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
    internal class QuadriDcmPreviewTaskResultProvider : ITaskResultProvider
    {
        private readonly QuadriDcmPreviewModelManager m_PreviewModelManager;

        public QuadriDcmPreviewTaskResultProvider(QuadriDcmPreviewModelManager previewModelManager)
        {
            if (previewModelManager == null)
                throw new ArgumentNullException(nameof(previewModelManager));

            m_PreviewModelManager = previewModelManager;
        }

        public bool HasResult(QuadriTaskDefinition taskDefinition)
        {
            // Only tasks whose tag equals TaskTypeDefinition are handled; a null task gives false.
            return taskDefinition != null && taskDefinition.TaskTypeTag == TaskTypeDefinition;
        }

        public IQuery GetTaskResult(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null)
                throw new ArgumentNullException(nameof(taskDefinition));

            var quadriTaskSerializer = new QuadriDcmPreviewTaskSerializer();

            var quadriTaskExecution = taskDefinition.LastExecution;
            // Settings from the last execution are used when there is one; otherwise the task
            // definition's own settings are read.
            if (quadriTaskExecution != null) {
                quadriTaskSerializer.Initialize(quadriTaskExecution);
            }
            else {
                quadriTaskSerializer.Initialize(taskDefinition);
            }

            var options = QuadriDcmPreviewToolOptions.CreateFromSerializer(quadriTaskSerializer, taskDefinition.Model);

            m_Log.DebugFormat("Get preview model from preview task '{0}'", taskDefinition);

            // Must run before GetModel, because GetModel builds a model only from a cache file
            // that already exists.
            m_PreviewModelManager.EnsureModelIsInLocalCache(options);
            var model = m_PreviewModelManager.GetModel(options, taskDefinition);

            // Gives null when no model could be loaded, or when the model has no default query.
            return model?.CreateDefaultQueries(true).FirstOrDefault();
        }

        #region  Implementation of ITaskResultProvider

        public string TaskTypeDefinition => "QuadriDcmPreview";

        #endregion

        private static readonly log4net.ILog m_Log =
            log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
