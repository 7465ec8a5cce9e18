using System.Collections.Generic;
using System.Linq;
using log4net;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Reserves tasks of a workset on its server, and releases them: a task reserved by the workset can be changed
    /// in it (and shared), one reserved by another workset stays read-only.
    /// </summary>
    public static class Reserve
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(Reserve));

        /// <summary>
        /// Reserves the tasks for the workset they are in; none when another workset holds some of them (those are
        /// shown). The workset's tasks then tell who holds them.
        /// </summary>
        /// <param name="target">A task, or a list of them (the selection).</param>
        /// <param name="includeSubtasks">Whether the tasks in the folders among them are reserved too.</param>
        /// <returns>False when the log on fails or is cancelled, or others hold some of the tasks.</returns>
        public static bool RunReserve(object target, bool includeSubtasks)
        {
            return Run(target, includeSubtasks, false);
        }

        /// <summary>
        /// Releases the workset's reservation of the tasks; they are read-only in it after.
        /// </summary>
        /// <param name="target">A task, or a list of them (the selection).</param>
        /// <param name="includeSubtasks">Whether the tasks in the folders among them are released too.</param>
        /// <returns>False when the log on fails or is cancelled.</returns>
        public static bool RunRelease(object target, bool includeSubtasks)
        {
            return Run(target, includeSubtasks, true);
        }

        private static bool Run(object target, bool includeSubtasks, bool release)
        {
            List<QuadriTaskType> taskTypes = ServerUI.ConvertToTaskTypeList(target, includeSubtasks);
            if (taskTypes.Count == 0)
            {
                return false;
            }

            QuadriModel model = taskTypes[0].Model;
            string quadriModelName = Utilities.GetQuadriModelNameFromQuadriModel(model);
            bool loginCancelled;
            if (!ServerUI.QuadriDCMConnect(quadriModelName, out loginCancelled))
            {
                m_Log.WarnFormat("Nothing reserved or released in {0}: {1}", quadriModelName, loginCancelled ? "the log on was cancelled" : "the log on failed");
                return false;
            }

            ServerProperties worksetProperties = Utilities.getWorksetProperties(quadriModelName);
            int worksetId = worksetProperties.WorksetId;
            ServerUpdates serverUpdates = null;
            List<LockWrapper> lockedByOthers = null;
            List<LockWrapper> withErrors = null;
            ServerManagerFactory.Instance().reserve(quadriModelName, worksetProperties, model.TaskTree.TaskManagerPtr, release,
                taskTypes.Select(taskType => taskType.TaskTypeID).ToList(), ref serverUpdates, ref lockedByOthers, ref withErrors,
                new Dictionary<int, List<int>>(), false, false);
            if (worksetProperties.WorksetId != worksetId)
            {
                Utilities.SaveWorksetServerPropertiesToFile(quadriModelName + QuadriModel.ServerFileExtension, worksetProperties);
            }
            if (lockedByOthers.Count > 0)
            {
                m_Log.WarnFormat("{0} task(s) of {1} are reserved by others", lockedByOthers.Sum(held => held.FeatureTypes.Count), quadriModelName);
                if (Novapoint.ShowForm)
                {
                    ServerUI.ShowConflictingLocks(model, lockedByOthers);
                }
                ServerUI.RefreshReservationStatus(model);
                return false;
            }

            model.BeginUpdate();
            try
            {
                foreach (QuadriTaskType taskType in taskTypes)
                {
                    taskType.ReadOnly = release;
                }
            }
            finally
            {
                model.EndUpdate();
            }
            ServerUI.RefreshReservationStatus(model);
            return true;
        }
    }
}
