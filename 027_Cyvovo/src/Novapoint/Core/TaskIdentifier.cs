using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Identifies a task definition across models: the id of its model and its own guid.
    /// </summary>
    public sealed class TaskIdentifier : IEquatable<TaskIdentifier>
    {
        public TaskIdentifier(Guid modelGuid, Guid taskGuid)
        {
            ModelId = modelGuid;
            TaskGuid = taskGuid;
        }

        public Guid ModelId { get; private set; }

        public Guid TaskGuid { get; private set; }

        public bool Equals(TaskIdentifier other)
        {
            return null != other && ModelId == other.ModelId && TaskGuid == other.TaskGuid;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TaskIdentifier);
        }

        public override int GetHashCode()
        {
            return ModelId.GetHashCode() ^ TaskGuid.GetHashCode();
        }
    }
}
