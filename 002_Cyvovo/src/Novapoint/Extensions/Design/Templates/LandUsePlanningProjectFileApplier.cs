/*
 * Applies a land use planning template entry to a LandUsePlanningTool, ignoring other receivers.
 * When the project file exists, a LandUsePlanningTaskSerializer is initialised from the template
 * folder. It is given the selected plan standard's conversion files, standard and plan type, then
 * uninitialised. After that the inherited ApplyProjectFiles runs, which sets main and sibling
 * files on a second serializer chosen by task type tag.
 */
using log4net;
using System;
using System.IO;
using System.Collections.Generic;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using System.Reflection;
using Cyvovo.Beldalio.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class LandUsePlanningProjectFileApplier : DesignProjectFileApplier
    {
        #region Private static variables
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static IUserLog m_UserLog = null;
        #endregion

        #region Overridden DataApplier methods

        public override void Apply(object data, object receiver)
        {
            m_Log.DebugFormat("Applying Land Use Planning Project File {0}, {1}", data, receiver);

            LandUsePlanningProjectFileInfo projectFileInfo = data as LandUsePlanningProjectFileInfo;
            if (projectFileInfo == null)
                throw new ArgumentException("Is not a LandUsePlanningProjectFileInfo object.", nameof(data));
            LandUsePlanningTool taskCreator = receiver as LandUsePlanningTool;
            if (taskCreator == null)
                return;

            // If FileInfo is null, this block is skipped and ApplyProjectFiles below throws
            // ArgumentException for the missing file info.
            if (projectFileInfo.FileInfo != null && projectFileInfo.FileInfo.Exists)
            {
                LandUsePlanningTaskSerializer taskSerializer = new LandUsePlanningTaskSerializer();
                // Unlike the base applier, the folder passed here is TemplatePath, the template
                // file's folder, not the project file's folder.
                taskSerializer.InitializeWithTemplate(((ITaskCreator)taskCreator).TemplateTaskDefinition, projectFileInfo.TemplatePath);
                // A selected plan standard is required once the project file exists.
                if (projectFileInfo.SelectedPlanStandard == null)
                    throw new ArgumentException("No SelectedPlanStandard in LandUsePlanningProjectFileInfo", nameof(receiver));

                if (projectFileInfo.SelectedPlanStandard != null)
                {
                    LandUsePlanningProjectFileInfo.PlanStandardInfo planStandard = projectFileInfo.SelectedPlanStandard;
                    // Conversion file names are relative to the template folder; an attribute
                    // missing from the template was read as an empty string, which leaves just the
                    // folder path.
                    taskSerializer.ApplyConversionFileToMakeResult(Path.Combine(projectFileInfo.TemplatePath, planStandard.ConversionFileToMakeResult));
                    taskSerializer.ApplyConversionFileToGetInput(Path.Combine(projectFileInfo.TemplatePath, planStandard.ConversionFileToGetInput));
                    taskSerializer.Standard = planStandard.Standard;
                    taskSerializer.PlanType = projectFileInfo.SelectedPlanType;
                    // Only the selected plan type is offered, not the standard's full set of
                    // possible plan types.
                    taskSerializer.PossiblePlanTypes = new List<string>(new []{projectFileInfo.SelectedPlanType});
                }
                taskSerializer.Uninitialize();
            }
            ApplyProjectFiles(projectFileInfo, taskCreator, null);
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        private static IUserLog UserLog
        {
            get
            {
                if (m_UserLog == null)
                    m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                return m_UserLog;
            }
        }

        #endregion
    }
}
