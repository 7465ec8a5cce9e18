/*
 * Applies a design project entry to a WaterSewerTool. It first stores the existing water sewer
 * project info for the named file on the tool's options. Then, if the file exists, it runs the
 * inherited ApplyProjectFiles with extra misc files derived from that info.
 */
using Cyvovo.Novapoint.Core;
using log4net;
using System;
using System.Reflection;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Beldalio.Extensions.Design;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class WaterSewerProjectFileApplier : DesignProjectFileApplier
    {
        #region Private static variables
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Overridden DataApplier methods

        public override void Apply(object data, object receiver)
        {
            m_Log.DebugFormat("Applying Design Project File {0}, {1}", data, receiver);

            var projectFileInfo = data as DesignProjectFileInfo;
            if (projectFileInfo == null)
                throw new ArgumentException("Is not a DesignProjectFileInfo object.", nameof(data));
            var taskCreator = receiver as WaterSewerTool;
            if (taskCreator == null)
                return;

            // Runs before the existence check, so the options are updated even when the project
            // file is missing.
            taskCreator.Options.ExistingWsProjectInfo = WaterSewerCmd.GetExistingWaterSewerProjectInfo(projectFileInfo.FileName);
            if (projectFileInfo.FileInfo != null && projectFileInfo.FileInfo.Exists)
            {
                // These extra files are appended after the found siblings without the extension
                // check.
                ApplyProjectFiles(projectFileInfo, taskCreator, WaterSewerCmd.GetMiscProjectFiles(taskCreator.Options.ExistingWsProjectInfo));
            }
        }
        #endregion
    }
}
