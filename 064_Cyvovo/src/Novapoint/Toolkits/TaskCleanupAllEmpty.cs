using Cyvovo.Beldalio.Toolkits;

namespace Cyvovo.Novapoint.Toolkits
{
   /// <summary>
   /// Strategy to cleanup tasks with empty files and models.
   /// </summary>
   public class TaskCleanupAllEmpty : ITaskCleanupStrategy
   {
      /// <summary>
      /// Import tasks are kept even when empty; only other empty tasks are removed.
      /// </summary>
      public void CleanupTasks(Cyvovo.Novapoint.Core.ITaskType taskType)
      {
         TaskCreatorHelper.RemoveEmptyTasksOtherThanImport(taskType);
      }
   }
}
