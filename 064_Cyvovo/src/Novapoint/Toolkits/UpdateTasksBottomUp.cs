/*
 * Handles a composite task: each import sub-task whose file name matches a file read in the
 * current run gets its result refreshed, then the composite's own properties and result are
 * updated. A non-composite definition is left untouched and yields false.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Beldalio.Toolkits;
using QuadriCompositeTaskDefinition = Cyvovo.Beldalio.Core.QuadriCompositeTaskDefinition;

namespace Cyvovo.Novapoint.Toolkits
{
    using System.IO;

    public class UpdateTasksBottomUp : IUpdateTaskPolicy
    {
        public bool UpdateTasks(QuadriTaskDefinition currentTaskDefinition, ref OpenFileToolOptions fileOptions, TaskCreatorHelper.TaskUpdateProperties taskUpdateProperties)
        {
            QuadriCompositeTaskDefinition quadriCompositeTask = currentTaskDefinition as QuadriCompositeTaskDefinition;
            if (quadriCompositeTask == null)
            {
                return false;
            }

            // One serializer is reused, re-initialized for each import sub-task and finally for
            // the composite itself.
            var taskSerializer = new ImportProcessTaskSerializer();
            foreach (ITaskType subTask in quadriCompositeTask.SubTaskTypes)
            {
                // Sub-tasks with another tag are skipped; anything that is not a
                // QuadriTaskDefinition gives null here.
                if ((subTask as QuadriTaskDefinition)?.TaskTypeTag != ImportProcessTaskSerializer.TaskTypeTag)
                {
                    continue;
                }
                taskSerializer.InitializeNormal(subTask as QuadriTaskDefinition);

                foreach (string fileName in fileOptions.FilesReadForCurrentExecution)
                {
                    string fileNameWithExtension = Path.GetFileName(fileName);
                    if (string.IsNullOrEmpty(fileNameWithExtension))
                    {
                        continue;
                    }

                    // Only the bare file names are compared, so directories are ignored:
                    // "C:\a\x.csv" matches "D:\b\x.csv".
                    string taskFileNameWithExtension = Path.GetFileName(taskSerializer.FileNames);
                    // Ordinal and case-sensitive, so "X.csv" does not match "x.csv".
                    if (fileNameWithExtension.Equals(taskFileNameWithExtension))
                    {
                        // A file listed twice among the files read updates the same sub-task
                        // twice.
                        TaskCreatorHelper.UpdateTaskResult(subTask as QuadriTaskDefinition, taskUpdateProperties);
                    }
                }
            }

            // Properties are updated after the sub-task results, then the composite's result
            // follows.
            taskSerializer.InitializeNormal(quadriCompositeTask);
            TaskCreatorHelper.UpdateTaskProperties(quadriCompositeTask, taskSerializer, ref fileOptions);

            TaskCreatorHelper.UpdateTaskResult(quadriCompositeTask, taskUpdateProperties);
            return true;
        }
    }
}
