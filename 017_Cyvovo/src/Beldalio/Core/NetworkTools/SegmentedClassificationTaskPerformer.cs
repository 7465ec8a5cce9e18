/*
 * Runs a stored segmented classification task again on the active model. It reads the saved
 * settings through the serializer and queries the features to classify. It then finds their
 * reference links, segments them against a downloaded classification structure, and writes the
 * result back as the task's last execution. The serializer passed to the constructor supplies
 * Definition and Tag, and each run initializes it first from the task definition and then from the
 * execution. Prepare always returns false and TaskBeingPerformed is always null.
 */
using System;
using System.Linq;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    class SegmentedClassificationTaskPerformer : ITaskPerformer
    {
        SegmentedClassificationTaskSerializer m_taskSerializer;
        QuadriTaskDefinition m_taskDefinition;
        public SegmentedClassificationTaskPerformer(SegmentedClassificationTaskSerializer ts)
        {
            m_taskSerializer = ts;
        }

        #region ITaskPerformer implementation
        public QuadriTaskDefinition TaskBeingPerformed { get { return null; } }

        public TaskPerformerVerb Verb { get { return TaskPerformerVerb.ApplyNetTool; } }

        public TaskTypeDefinition Definition { get { return m_taskSerializer.Definition; } }

        public string Tag { get { return m_taskSerializer.Tag; } }

        public bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition is null)
            {
                return false;
            }
            // A task type stored inside a read-only composite task of this same tag is refused.
            if (taskDefinition is QuadriTaskType taskType && taskType.ParentFolder is QuadriCompositeTaskDefinition ctaskDef 
                && ctaskDef.TaskTypeTag == this.Tag && ctaskDef.ReadOnly)
            {
                return false;
            }
            // Otherwise the task qualifies only if it is writable, has been executed before, and
            // carries this performer's tag.
            if (!taskDefinition.ReadOnly && taskDefinition.LastExecution is not null)
            {
                return taskDefinition?.TaskTypeTag == this.Tag;
            }
            return false;
        }

        public void PerformTask(QuadriTaskDefinition taskDefinition)
        {
            // Without an active QuadriModel the method returns silently.
            QuadriModel quadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (quadriModel is null)
                return;

            // The field is set before the null check, so a null definition also clears it.
            m_taskDefinition = taskDefinition;
            if (taskDefinition is null)
            {
                return;
            }

            var classificationConfig = ClassificationConfig.GetConfig(quadriModel);
            // At least two location features with structural categories and at least one
            // functional classification code are needed. Otherwise an error is logged and the task
            // is left unchanged.
            if (classificationConfig == null || classificationConfig.LocationFeatureWithStructCats.Count < 2 || classificationConfig.FunctionalClassificationCodes.Count < 1)
            {
                UserLogManager.GetLogger(typeof(ClassificationConfig)).Error(Properties.Resources.NotCompatibleCoClassConfig);
                return;
            }

            m_taskSerializer.InitializeNormal(taskDefinition);

            SegmentedClassificationToolOptions opt = new SegmentedClassificationToolOptions();
            SegmentedClassificationTool.InitializeOptions(m_taskSerializer, opt);

            FeatureQueryToolOptions featQueryOps = new FeatureQueryToolOptions();
            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(m_taskSerializer.FeaturesToClassify, featQueryOps, quadriModel, taskDefinition);
            var featToClassifyList = featQueryOps.RunCurrentQuery(true);
            var travareSegments = SegmentedClassificationTool.FindRefLinks(featToClassifyList);
            // When no reference links are found, nothing is written and the last execution keeps
            // its old result.
            if (travareSegments.Count > 0)
            {
                // This blocks the calling thread on the asynchronous download.
                var qCust = new ClassificationSource().GetClassificationsAsync(false).GetAwaiter().GetResult();
                if (qCust is null)
                {
                    UserLogManager.GetLogger(this.GetType()).Error(Properties.Resources.CannotDownloadClassificationStructure);
                    return;
                }
                // The previous result query limits the segmentation scope. It is null when there
                // is no last execution or no query.
                var scopeFeatQuery = m_taskDefinition.LastExecution?.ResultQuery;
                var scopeFeatures = scopeFeatQuery == null ? null : quadriModel.Project.GetFeatures(scopeFeatQuery);

                var features = SegmentedClassificationTool.DoSegmentation(featToClassifyList, travareSegments, scopeFeatures, 
                    opt, classificationConfig, qCust);
                try
                {
                    // Begin and End are paired through finally, so the batch is closed even if a
                    // step below throws.
                    quadriModel.BeginBatchUpdate();

                    var lastEx = taskDefinition.LastExecution;
                    // CanPerformTask requires an existing execution, but PerformTask can be called
                    // without it. In that case a new execution is created and named with the
                    // current local time.
                    if (lastEx is null)
                    {
                        lastEx = taskDefinition.CreateNewExecution(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    // The previous result is replaced by an instance query over the newly
                    // segmented features.
                    lastEx.ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(features);
                    // This binds the serializer to lastEx before the version, feature query and
                    // rule file are assigned to it.
                    m_taskSerializer.Initialize(lastEx);
                    m_taskSerializer.Version = m_taskSerializer.Definition.CurrentVersion;
                    m_taskSerializer.FeaturesToClassify = featQueryOps.SelectionQuery;
                    m_taskSerializer.MappingRuleFile = opt.MappingRuleFile;
                }
                finally
                {
                    quadriModel.EndBatchUpdate();
                }
            }
        }

        public bool Prepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
        {
            return false;
        }
        #endregion
    }
}
