/*
 * Rebuilds the result query of a stored orthophoto task without opening the interactive tool. It
 * reads the task's settings from its last execution when there is one, and otherwise from the
 * definition itself. It copies those settings into a fresh options object and asks the model
 * manager it was given for the matching model. The result is that model's first default query.
 * HasResult limits which definitions it answers for by their type tag.
 */
using System;
using System.Linq;
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using ExternalModel = Cyvovo.Novapoint.Terrain.MapServiceModel;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    class OrthophotoTaskResultProvider : ITaskResultProvider
    {
        public OrthophotoTaskResultProvider(OrthophotoModelManager orthophotoModelManager)
        {
            if (orthophotoModelManager == null)
                throw new ArgumentNullException(nameof(orthophotoModelManager));
            _orthophotoModelManager = orthophotoModelManager;
        }

        public bool HasResult(QuadriTaskDefinition taskDefinition)
        {
            // Matches only the exact tag "Ortophoto", the same string TaskTypeDefinition returns.
            // A null definition gives false instead of throwing.
            return taskDefinition != null && taskDefinition.TaskTypeTag == "Ortophoto";
        }

        public IQuery GetTaskResult(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null)
                throw new ArgumentNullException(nameof(taskDefinition));

            var taskSerializer = new OrthophotoTaskSerializer();
            var lastExecution = taskDefinition.LastExecution;
            // Settings saved by the last run take precedence over those stored on the definition.
            if (lastExecution != null)
                taskSerializer.Initialize(lastExecution);
            else
                taskSerializer.Initialize(taskDefinition);

            var options = new OrthophotoToolOptions
            {
                OrthophotoModelGuid = taskSerializer.OrthophotoModelGuid,
                CachePath = taskSerializer.CachePath,
                Paths = taskSerializer.OrthophotoPaths == null ? new System.Collections.Generic.List<string>() : new System.Collections.Generic.List<string>(taskSerializer.OrthophotoPaths)
            };

            var model = (ExternalModel)_orthophotoModelManager.GetModel(options, taskDefinition, taskSerializer.TargetFeatures);
            // Returns null when the model yields no default queries.
            return model.CreateDefaultQueries(true).FirstOrDefault();
        }

        public string TaskTypeDefinition => "Ortophoto";
        
        private readonly OrthophotoModelManager _orthophotoModelManager;
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
