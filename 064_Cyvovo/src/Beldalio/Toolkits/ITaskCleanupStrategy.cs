/*
 * Strategy that cleans up tasks of a given task type.
 */
using Cyvovo.Beldalio.Core;
using ITaskType = Cyvovo.Novapoint.Core.ITaskType;

namespace Cyvovo.Beldalio.Toolkits
{
    public interface ITaskCleanupStrategy
    {
        void CleanupTasks(ITaskType taskType);

    }
}
