using System;
using System.Linq;
using System.Reflection;

using log4net;

using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using TerrainModel = Cyvovo.Novapoint.Terrain.MapServiceModel;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    /// <summary>
    /// Rebuilds the result of a saved TMS task from its stored settings, so the imagery model can
    /// be recreated without opening the tool.
    /// </summary>
    internal class TmsTaskResultProvider : ITaskResultProvider
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly TmsModelManager _TmsModelManager;

        public TmsTaskResultProvider(TmsModelManager TmsModelManager)
        {
            if (TmsModelManager == null)
            {
                throw new ArgumentNullException("TmsModelManager");
            }

            _TmsModelManager = TmsModelManager;
        }

        public bool HasResult(QuadriTaskDefinition taskDefinition)
        {
            // The tag must match TaskTypeDefinition exactly; the comparison is case-sensitive.
            return taskDefinition != null && taskDefinition.TaskTypeTag == "TMS";
        }

        public IQuery GetTaskResult(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null)
            {
                throw new ArgumentNullException("taskDefinition");
            }

            TmsTaskSerializer taskSerializer = new TmsTaskSerializer();

            // The last execution holds the confirmed settings, so it takes priority; the
            // definition is only used when the task has never been run.
            QuadriTaskExecution lastExecution = taskDefinition.LastExecution;
            if (lastExecution != null)
            {
                taskSerializer.Initialize(lastExecution);
            }
            else
            {
                taskSerializer.Initialize(taskDefinition);
            }

            TmsToolOptions tmsOptions = new TmsToolOptions
            {
                TmsUrl = taskSerializer.TmsUrl,
                TmsMap = taskSerializer.TmsMap,
                CurrentModel = taskDefinition.Model
            };

            // The model is built from the stored target features, so the rebuilt result covers the
            // same features that were chosen when the task was confirmed.
            TerrainModel tms = _TmsModelManager.GetModel(
                tmsOptions,
                taskDefinition,
                taskSerializer.TargetFeatures);
            // Only the first default query is returned; if the model yields none, the result is
            // null.
            return tms.CreateDefaultQueries(true).FirstOrDefault();
        }

        public string TaskTypeDefinition
        {
            get { return "TMS"; }
        }
    }
}
