/*
 * Road-referenced design tool for bridge tasks that refuses tasks whose version state is
 * IncompatibleWithAutoCAD. For such a task, confirming is disabled and preparing returns false.
 * Performing it shows a message and cancels.
 */
using System;
using System.Reflection;
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class BridgeTool : RoadReferencedToolBase
    {
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new BridgeTaskSerializer();
        }

        protected override bool CanConfirm()
        {
            // A current task that is incompatible with AutoCAD blocks confirming before the base
            // checks run.
            if (!CanConfirmAutocadBasedTask()) return false;
            return base.CanConfirm();
        }

        protected override void OnBeforePerformTask(BeforeTaskPerformArgs args)
        {
            base.OnBeforePerformTask(args);
            // If the base handling already cancelled the run or switched it to read-only, the
            // version check and its message box are skipped.
            if (args.Cancel || args.UseReadOnlyMode)
            {
                m_Log.Debug(string.Format("Exit OnBeforePerformTask. [{0}/{1}]", args.Cancel, args.UseReadOnlyMode));
                return;
            }
            // The check returns true only for an AutoCAD-incompatible task, after its message box,
            // which then cancels the run.
            args.Cancel = CheckAutoCadBasedTaskDefinitionVersion(args.TaskBeeingPerformed);
        }

        protected override bool CanPrepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null) throw new ArgumentNullException("taskDefinition");
            if (!base.CanPrepare(mode, taskDefinition)) return false;
            // The version state is consulted only after all base checks have passed.
            return TaskVersionState.IncompatibleWithAutoCAD != taskDefinition.GetTaskVersionState();
        }

        static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
