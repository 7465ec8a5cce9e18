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
    /// Rebuilds the result of a saved WMS task from its stored URL, layers and coordinate system.
    /// </summary>
    internal class WmsTaskResultProvider : ITaskResultProvider
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly WmsModelManager _wmsModelManager;

        public WmsTaskResultProvider(WmsModelManager wmsModelManager)
        {
            if (wmsModelManager == null)
            {
                throw new ArgumentNullException("wmsModelManager");
            }

            _wmsModelManager = wmsModelManager;
        }

        public bool HasResult(QuadriTaskDefinition taskDefinition)
        {
            // The tag is "Wms" in this mixed case, unlike the "TMS" tag, and must match
            // TaskTypeDefinition exactly.
            return taskDefinition != null && taskDefinition.TaskTypeTag == "Wms";
        }

        public IQuery GetTaskResult(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null)
            {
                throw new ArgumentNullException("taskDefinition");
            }

            WmsTaskSerializer taskSerializer = new WmsTaskSerializer();

            // Settings from the last execution take priority over those on the definition, so a
            // confirmed run is reproduced rather than the initial defaults.
            QuadriTaskExecution lastExecution = taskDefinition.LastExecution;
            if (lastExecution != null)
            {
                taskSerializer.Initialize(lastExecution);
            }
            else
            {
                taskSerializer.Initialize(taskDefinition);
            }

            // Crs is passed through as stored; when it is null the tool falls back to the project
            // coordinate system while it is running.
            WmsToolOptions wmsOptions = new WmsToolOptions
            {
                WmsUrl = taskSerializer.WmsUrl,
                WmsLayers = taskSerializer.WmsLayers,
                Crs = taskSerializer.Crs,
                CurrentModel = taskDefinition.Model
            };

            TerrainModel wms = _wmsModelManager.GetModel(
                wmsOptions,
                taskDefinition,
                taskSerializer.TargetFeatures);

            // Returns null when the model produces no default queries.
            return wms.CreateDefaultQueries(true).FirstOrDefault();
        }

        public string TaskTypeDefinition
        {
            get { return "Wms"; }
        }
    }
}
