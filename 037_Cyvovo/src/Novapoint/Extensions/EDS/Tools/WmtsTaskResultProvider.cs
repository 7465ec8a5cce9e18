/*
 * Turns a stored WMTS task definition into a query over a WMTS model. The task's settings are read
 * through WmtsTaskSerializer, mapped onto WmtsToolOptions and handed to WmtsModelManager, which
 * reuses or creates the model bound to that task. Tasks are recognised by the exact,
 * case-sensitive tag 'Wmts', which HasResult and TaskTypeDefinition share.
 */
using System;
using System.Reflection;
using log4net;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using Cyvovo.Novapoint.Terrain.WMTS;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    internal class WmtsTaskResultProvider : ITaskResultProvider
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly WmtsModelManager _wmtsModelManager;

        public WmtsTaskResultProvider(WmtsModelManager wmtsModelManager)
        {
            if (wmtsModelManager == null)
            {
                throw new ArgumentNullException("wmtsModelManager");
            }
            _wmtsModelManager = wmtsModelManager;
        }
        
        public bool HasResult(QuadriTaskDefinition taskDefinition)
        {
            return taskDefinition != null && taskDefinition.TaskTypeTag == "Wmts";
        }

        public IQuery GetTaskResult(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null)
            {
                throw new ArgumentNullException("taskDefinition");
            }

            var taskSerializer = new WmtsTaskSerializer();
            // Settings from the last execution take precedence; the definition itself is read only
            // when the task has never run.
            var execution = taskDefinition.LastExecution;

            if (execution != null)
            {
                taskSerializer.Initialize(execution);
            }
            else
            {
                taskSerializer.Initialize(taskDefinition);
            }

            var options = new WmtsToolOptions
                              {
                                  WmtsUrl = taskSerializer.WmtsUrl,
                                  Layer = taskSerializer.Layer,
                                  Style = taskSerializer.Style,
                                  CRS = taskSerializer.Crs,
                                  Format = taskSerializer.Format,
                                  CurrentModel = taskDefinition.Model
                              };

            // Passing the task binds the model to it, so later calls for the same task reuse one
            // model; the manager returns null instead of throwing when no model can be made.
            var model = _wmtsModelManager.GetModel(options, taskDefinition, taskSerializer.TargetFeatures);

            if (model == null)
            {
                return null;
            }

            // The result is the first of the model's default queries.
            return model.CreateDefaultQueries(true)[0];
        }

        public string TaskTypeDefinition
        {
            get { return "Wmts"; }
        }
    }
}
