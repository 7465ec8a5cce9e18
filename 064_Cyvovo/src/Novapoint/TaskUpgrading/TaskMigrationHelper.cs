/*
 * Helps migrate design tasks: it picks a serializer by the task type tag, loads it from the task's
 * last execution and stamps it with the current version. It resolves the alignment tasks that a
 * road or railway design task refers to, writes completion or failure messages to the user log,
 * and checks whether a template can be used for an upgrade. It also builds default template and
 * helper executable paths under the application startup folder. Every type decision compares the
 * "AlignmentDesign", "RoadDesign" and "RailwayDesign" tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Log;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Properties;
using System.IO;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.TaskUpgrading
{
    public static class TaskMigrationHelper
    {
        private static log4net.ILog Log { get; } = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the definition's last execution, the source that every serializer here is
        /// initialized from.
        /// </summary>
        public static QuadriTaskExecution GetTaskExcution(QuadriTaskDefinition taskDefinition)
        {
            return taskDefinition.LastExecution;
        }

        /// <summary>
        /// Upgrade task's version to latest version
        /// </summary>
        public static TaskSerializerBase UpgradeTaskVersion(QuadriTaskDefinition taskDefinition)
        {
            // Stays null for any tag other than the three design types, and that null is returned
            // to the caller.
            TaskSerializerBase taskSerializer = null;

            if (taskDefinition.TaskTypeTag == "AlignmentDesign")
            {
                taskSerializer = new AlignmentTaskSerializer();
            }
            else if (taskDefinition.TaskTypeTag == "RoadDesign")
            {
                taskSerializer = new RoadTaskSerializer();
            }
            else if (taskDefinition.TaskTypeTag == "RailwayDesign")
            {
                taskSerializer = new RailwayTaskSerializer();
            }

            if (taskSerializer != null)
            {
                // The current version is read before Initialize and assigned after it, so the
                // result carries the definition's current version whatever Initialize left in
                // Version.
                Version taskSerializerVersion = taskSerializer.Definition.CurrentVersion;
                QuadriTaskExecution taskExecution = GetTaskExcution(taskDefinition);
                taskSerializer.Initialize(taskExecution);
                taskSerializer.Version = taskSerializerVersion;                
            }

            return taskSerializer;
        }

        /// <summary>
        /// Returns only tasks that the task index resolves and that are alive; tasks of other types
        /// give an empty list.
        /// </summary>
        public static List<QuadriTaskDefinition> FindAlignmentTask(QuadriTaskDefinition designTask)
        {
            List<Guid> guids = GetReferenceAlignmentTaskGUIDs(designTask);

            List<QuadriTaskDefinition> result = new List<QuadriTaskDefinition>();

            foreach (Guid guid in guids)
            {
                QuadriTaskDefinition alignmentTask = designTask.Model.TaskTree.TaskIndex.FindTaskDefinition(guid);
                if (alignmentTask != null && alignmentTask.IsAlive)
                {
                    result.Add(alignmentTask);
                }
            }

            return result;
        }

        /// <summary>
        /// The tag decides the suffix, so a road task "A" is reported as "A (Road)" and an unknown
        /// tag adds nothing.
        /// </summary>
        public static void NotifyUpgradeTaskStatus(QuadriTaskDefinition taskDefinition, bool isUpdateComplete, string taskProgressMsg = "")
        {
            IUserLog userLogger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            string extendName = taskDefinition.TaskTypeTag == "RoadDesign"
                ? " (Road)"
                : taskDefinition.TaskTypeTag == "RailwayDesign"
                    ? " (Railway)"
                    : taskDefinition.TaskTypeTag == "AlignmentDesign"
                        ? " (Alignment)"
                        : "";
            string taskName = taskDefinition.Name + extendName;

            // The progress text is prepended to the format string itself, so braces in it are
            // treated as format items; taskName fills the placeholders.
            if (isUpdateComplete)
                userLogger.InfoFormat(taskProgressMsg + Resources.UpgradeTaskComplete, taskName);
            else
                userLogger.WarnFormat(taskProgressMsg + Resources.UpgradeTaskFail, taskName);
        }

        /// <summary>
        /// Determine whether template is valid for upgrading
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        private static bool IsTemplateValidForUpgrade(Template template)
        {
            // Any missing link (no template, no TaskInfoContainer, or data that is not
            // TaskTemplateInfo) yields false.
            TaskInfoContainer taskInfoContainer = (template == null) ? null : template.DataContainers.OfType<TaskInfoContainer>().FirstOrDefault();
            TaskTemplateInfo taskInfo = (taskInfoContainer == null) ? null : taskInfoContainer.Data as TaskTemplateInfo;

            if (taskInfo == null) return false;

            // The tree is opened read-only and disposed when the check ends, including on the
            // early return.
            using (QuadriTaskTree tree = QuadriTaskTree.CreateFromFile(taskInfo.FileName, System.IO.FileAccess.Read))
            {
                QuadriTaskDefinition taskDef = tree.Root.SubTaskTypes.OfType<QuadriTaskDefinition>().FirstOrDefault();

                if (taskDef == null) return false;

                AlignmentTaskSerializer templTaskSerializer = new AlignmentTaskSerializer();
                templTaskSerializer.InitializeWithTemplate(taskDef, taskInfo.FileInfo.DirectoryName);

                AlignmentTaskSerializer.CreationModes templTaskSrlCreationMode = templTaskSerializer.CreationMode;

                // && binds tighter than ||: Quadri import mode is valid only if its XML template
                // file exists, while ExistingDesignline mode is valid without a file check.
                bool isValid = templTaskSrlCreationMode == AlignmentTaskSerializer.CreationModes.ImportFromQuaidri &&
                               File.Exists(templTaskSerializer.QuadriXmlTemplateFile) ||

                               templTaskSrlCreationMode == AlignmentTaskSerializer.CreationModes.ExistingDesignline;

                return isValid;
            }

        }

        #region Executing Installation Path

        /// <summary>
        /// For a startup folder S the result is
        /// S\Configuration\Default\Templates\Tasks\AlignmentDesign\Road Alignment (default), with
        /// no trailing separator.
        /// </summary>
        public static string GetDefaultRoadAlignmentTaskTemplatePath()
        {
            return (GetDefaultTaskTemplatePath() + "AlignmentDesign" + "\\" + "Road Alignment (default)");
        }

        public static string GetDefaultRailwayAlignmentTaskTemplatePath()
        {
            return (GetDefaultTaskTemplatePath() + "AlignmentDesign" + "\\" + "Railway Alignment");
        }

        public static string GetUpgradingRoadExecution()
        {
            return (GetNPAcadBinariesPath() + "DesignModelStartup.exe");
        }

        /// <summary>
        /// Resolves to the same executable as the road upgrade.
        /// </summary>
        public static string GetUpgradingRailwayExecution()
        {
            return (GetNPAcadBinariesPath() + "DesignModelStartup.exe");
        }

        public static string GetUpgradingWaterSewerExecution()
        {
            return (GetNPAcadBinariesPath() + "NpWsDCMSupport.exe");
        }

        private static string GetNPAcadBinariesPath()
        {
            return GetExecutingDirectoryName() + "NP_Acad\\" + "Binaries\\";
        }

        private static string GetDefaultTaskTemplatePath()
        {
            return (GetExecutingDirectoryName() + "Configuration\\Default\\Templates\\Tasks\\");
        }

        private static string GetExecutingDirectoryName()
        {
            // Appends a backslash so that callers can concatenate relative parts directly.
            return Application.StartupPath + "\\";
        }

        #endregion

        #region Get Alignment Reference Guids

        /// <summary>
        /// Get Guids of Reference Alignment tasks
        /// </summary>
        private static List<Guid> GetReferenceAlignmentTaskGUIDs(QuadriTaskDefinition taskDefinition)
        {
            // A road task yields at most one GUID and a railway task at most two; other tags yield
            // none.
            List<Guid> guids = new List<Guid>();
            string taskType = taskDefinition.TaskTypeTag;
            switch (taskType)
            {
                case "RoadDesign":
                    RoadTaskSerializer roadTaskSerializerOld = new RoadTaskSerializer();
                    roadTaskSerializerOld.Initialize(taskDefinition.LastExecution);

                    // Guid.Empty means no reference is stored, so it is skipped.
                    if (Guid.Empty != roadTaskSerializerOld.ReferenceAlignmentTaskGuid)
                    {
                        guids.Add(roadTaskSerializerOld.ReferenceAlignmentTaskGuid);
                    }
                    break;
                case "RailwayDesign":
                    RailwayTaskSerializer railwayTaskSerializerOld = new RailwayTaskSerializer();
                    railwayTaskSerializerOld.Initialize(taskDefinition.LastExecution);

                    if (Guid.Empty != railwayTaskSerializerOld.ReferenceAlignmentTaskGuid)
                    {
                        guids.Add(railwayTaskSerializerOld.ReferenceAlignmentTaskGuid);
                    }

                    // Railway tasks can also refer to a double-track alignment, which is added
                    // after the main reference.
                    if (Guid.Empty != railwayTaskSerializerOld.DoubleTrackAlignmentTaskGuid)
                    {
                        guids.Add(railwayTaskSerializerOld.DoubleTrackAlignmentTaskGuid);
                    }
                    break;
            }

            return guids;
        }
		
        /// <summary>
        /// Get Id of Reference Alignment tasks
        /// </summary>
        public static int GetReferenceAlignmentTaskId(QuadriTaskDefinition taskDefinition)
        {
            string taskType = taskDefinition.TaskTypeTag;
            switch (taskType)
            {
                case "RoadDesign":
                    RoadTaskSerializer roadTaskSerializerOld = new RoadTaskSerializer();
                    roadTaskSerializerOld.Initialize(taskDefinition.LastExecution);
                    return roadTaskSerializerOld.ReferenceAlignmentTaskId;
                case "RailwayDesign":
                    RailwayTaskSerializer railwayTaskSerializerOld = new RailwayTaskSerializer();
                    railwayTaskSerializerOld.Initialize(taskDefinition.LastExecution);
                    return railwayTaskSerializerOld.ReferenceAlignmentTaskId;
            }

            // Tags other than road and railway design return 0.
            return 0;
        }
		
        #endregion Get Alignment Reference Guids
    }
}
