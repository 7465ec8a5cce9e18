/*
 * Updates a single import task by refreshing its result and its properties; any other task, or
 * null, yields false.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Beldalio.Toolkits;

namespace Cyvovo.Novapoint.Toolkits
{
    public class UpdateTasksTopDown : IUpdateTaskPolicy
    {
        public bool UpdateTasks(QuadriTaskDefinition taskDefinition, ref OpenFileToolOptions fileOptions, TaskCreatorHelper.TaskUpdateProperties taskUpdateProperties)
        {
            // The null-conditional turns a null definition into a mismatch, so it returns false
            // instead of throwing.
            if (taskDefinition?.TaskTypeTag != ImportProcessTaskSerializer.TaskTypeTag)
            {
                return false;
            }
            var importProcessTaskSerializer = new ImportProcessTaskSerializer();
            importProcessTaskSerializer.InitializeNormal(taskDefinition);

            // Here the result is updated before the properties, the reverse of the composite
            // policy.
            TaskCreatorHelper.UpdateTaskResult(taskDefinition, taskUpdateProperties);
            TaskCreatorHelper.UpdateTaskProperties(taskDefinition, importProcessTaskSerializer, ref fileOptions);
            return true;
        }
    }
}
