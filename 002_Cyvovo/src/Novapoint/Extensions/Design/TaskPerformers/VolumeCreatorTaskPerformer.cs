/*
 * Runs the volume creator calculation for a task as a batch. CanPerformTask accepts only writable
 * tasks of this performer's type that have a last execution, and whose parent folder, when it is a
 * composite of the same type, is writable too. PerformTask needs an active QuadriModel,
 * initializes the serializer with the task and hands both to the VolumeCreatorTool singleton,
 * which then creates the volumes.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio.Core;


namespace Cyvovo.Novapoint.Extensions.Design.TaskPerformers
{
    internal class VolumeCreatorTaskPerformer : ITaskPerformer
    {

        private VolumeCreatorTaskSerializer m_taskSerializer = null;
        private QuadriTaskDefinition m_taskDefinition = null;

        public VolumeCreatorTaskPerformer(VolumeCreatorTaskSerializer ts)
        {
            m_taskSerializer = ts;
        }
        public QuadriTaskDefinition TaskBeingPerformed => null;

        public TaskPerformerVerb Verb => TaskPerformerVerb.Calculate;

        public TaskTypeDefinition Definition => m_taskSerializer.Definition;

        public string Tag => m_taskSerializer.Tag;

        public bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null) return false;

            // A read-only composite parent of the same type blocks the task even when the task
            // itself is writable; parents of other kinds are not checked.
            if (taskDefinition?.ParentFolder is QuadriCompositeTaskDefinition composite &&
                composite.TaskTypeTag == this.Tag)
            {
                if (composite.ReadOnly)
                    return false;
            }

            return (!taskDefinition.ReadOnly &&
                    taskDefinition.LastExecution != null &&
                    taskDefinition?.TaskTypeTag == this.Tag);

        }

        public void PerformTask(QuadriTaskDefinition taskDefinition)
        {
            QuadriModel currentModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            // Without an active QuadriModel the call returns before touching the serializer or the
            // tool.
            if (currentModel == null) return;
            m_taskDefinition = taskDefinition;
            if (taskDefinition == null) return;
            m_taskSerializer.Initialize(taskDefinition);
            // The tool must be initialized with the task and serializer before
            // ProcessToCreateVolumes runs.
            VolumeCreatorTool.Instance.Initialize_RunAsBatch(taskDefinition, m_taskSerializer);
            VolumeCreatorTool.Instance.ProcessToCreateVolumes(false);
        }

        public bool Prepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
        {
            return false;
        }
    }
}
