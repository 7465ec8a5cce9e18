/*
 * Do-nothing cleanup strategy, chosen by the import policies when tasks aren't matched by name.
 */
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Toolkits;

namespace Cyvovo.Novapoint.Toolkits
{
    public class NoTaskCleanup : ITaskCleanupStrategy
    {
        public void CleanupTasks(ITaskType taskType)
        {
        }
    }
}
