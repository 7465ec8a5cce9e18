/*
 * Design tool for district-heating tasks that gets project files, conversion files and a
 * process-based calculation basis from its base classes. Constructing it registers a
 * DistrictHeatingOpener with the task performer registry. Confirming and performing are blocked
 * for tasks whose version state is IncompatibleWithAutoCAD.
 */
using System.Reflection;
using log4net;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.TaskPerformers;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class DistrictHeatingTool : AttachedProjectAndConversionFileToolBase
    {
        public DistrictHeatingTool() : base(new DistrictHeatingToolOptions())
        {
            var opener = new DistrictHeatingOpener();
            Novapoint.TaskPerformerRegistry.Register(opener);
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new DistrictHeatingTaskSerializer();
        }

        protected override bool IsCalculationBasisProcessBased() { return true; }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            // The cast throws if the serializer is not a DistrictHeatingTaskSerializer, before any
            // options change.
            var districtHeatingTaskSerializer = (DistrictHeatingTaskSerializer)taskSerializer;
            var options = Options;
            // This bracket encloses the base classes' own update brackets.
            options.BeginUpdate();
            base.InitializeOptions(taskSerializer);
            options.EndUpdate();
        }

        public bool CanSelectSettings() { return true; }

        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            base.StoreOptions(serializer);
            var districtHeatingTaskSerializer = (DistrictHeatingTaskSerializer)serializer;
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
            // A run already cancelled or set to read-only skips the version check and its message
            // box.
            if (args.Cancel || args.UseReadOnlyMode)
            {
                m_Log.Debug(string.Format("Exit OnBeforePerformTask. [{0}/{1}]", args.Cancel, args.UseReadOnlyMode));
                return;
            }
            // A true result from the check, given after its message box, cancels the run.
            args.Cancel = CheckAutoCadBasedTaskDefinitionVersion(args.TaskBeeingPerformed);
        }

        static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    }
}
