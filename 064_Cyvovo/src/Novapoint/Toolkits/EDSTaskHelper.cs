/*
 * Resolves and chooses the EDS task of a model: a task of type Wms, Orthophoto or
 * QuadriDcmPreview, held by id in EDSTaskToolOptions.SelectedEDSTask, where 0 means none.
 * GetWmsTaskQuery turns the selected id into the result query of the task's provider from the task
 * performer registry. SetWmsDefault and SetDefaultWms pick a Wms task for the selection.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Tools;
using System;
using System.Linq;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Toolkits
{
    class EdsTaskHelper
    {
        // Supported EDS task types
        private static readonly String[] m_SupportedEdsTaskTypeTags = { "Wms", "Orthophoto", "QuadriDcmPreview" };

        /// <summary>
        /// Returns null at the first missing link: no options, no selection, no task definition
        /// with that id, no result provider for its type tag, or no result yet.
        /// </summary>
        internal static IQuery GetWmsTaskQuery(EDSTaskToolOptions edsOptions)
        {
            if (edsOptions == null)
                return null;

            if (edsOptions.SelectedEDSTask == 0)
                return null;

            ITaskPerformerRegistry reg = Novapoint.TaskPerformerRegistry;
            // find wms task
            QuadriTaskDefinition wms = edsOptions.CurrentModel.TaskTree.TaskIndex.FindTaskDefinition(edsOptions.SelectedEDSTask);
            if (wms == null)
                return null;

            ITaskResultProvider provider = reg.FindTaskResultProvider(wms.TaskTypeTag);
            if (provider == null || !provider.HasResult(wms))
                return null;

            return provider.GetTaskResult(wms);
        }

        /// <summary>
        /// Acts only for geotechnical formats with an adapter and a current model. It keeps the
        /// selection when taskId belongs to a supported, non-deleted task; otherwise it selects a
        /// Wms task.
        /// </summary>
        internal static void SetWmsDefault(int taskId, OpenFileToolOptions fileOptions, EDSTaskToolOptions edsToolOptions)
        {
            if (fileOptions.Adapter == null || !fileOptions.IsGeotechnicalFormat())
                return;

            if (edsToolOptions.CurrentModel == null)
                return;

            QuadriModel model = edsToolOptions.CurrentModel;
            // Find all eds tasks
            ITaskIndex taskIndex = model.TaskTree.TaskIndex;
            // Non-deleted tasks of the supported types, ordered by name.
            var edsTasks =
                taskIndex.All.OfType<QuadriTaskDefinition>()
                    .Where(taskDef => m_SupportedEdsTaskTypeTags.Contains(taskDef.TaskTypeTag) && !taskDef.IsDeleted)
                    .ToList().OrderBy(taskdef => taskdef.Name);

            // Check if the id of the eds task is matched
            if (edsTasks.Any(task => task.TaskTypeID == taskId))
                return;

            // Select the first wms task, if one is existing
            bool wmsTaskFound = false;
            // Only the first Wms task in name order is selected; if there is none, SelectedEDSTask
            // is left as it was.
            foreach (var eds in edsTasks)
            {
                if (eds.TaskTypeTag == "Wms" && !wmsTaskFound)
                {
                    edsToolOptions.SelectedEDSTask = eds.TaskTypeID;
                    wmsTaskFound = true;
                }
            }
        }

        /// <summary>
        /// Unlike SetWmsDefault, this always overwrites the selection. It picks the first
        /// non-deleted Wms task in task index order, or 0 when there is none; fileOptions is not
        /// read.
        /// </summary>
        internal static void SetDefaultWms(OpenFileToolOptions fileOptions, EDSTaskToolOptions edsTaskOptions)
        {
            if (edsTaskOptions.CurrentModel== null)
                return;

            QuadriModel model = edsTaskOptions.CurrentModel;
            // Find all wms tasks
            ITaskIndex taskIndex = model.TaskTree.TaskIndex;
            var wmsTasks =
                taskIndex.All.OfType<QuadriTaskDefinition>()
                    .Where(taskDef => m_SupportedEdsTaskTypeTags.Contains(taskDef.TaskTypeTag) && !taskDef.IsDeleted && taskDef.TaskTypeTag == "Wms")
                    .ToList();
            // Get a wms task if one is existing, else select 'None'
            edsTaskOptions.SelectedEDSTask = wmsTasks.Any() ? wmsTasks.First().TaskTypeID : 0;
        }
    }
}
