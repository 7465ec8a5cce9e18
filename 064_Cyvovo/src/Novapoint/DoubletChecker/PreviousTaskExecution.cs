using System.Collections.Generic;

namespace Cyvovo.Novapoint.DoubletChecker
{
    /// <summary>
    /// What the doublet check knows of the import task's previous run: whether the import runs the task again (a
    /// re-import), and the ids of the features that run made.
    /// </summary>
    public class PreviousTaskExecution
    {
        private static PreviousTaskExecution s_Instance = new PreviousTaskExecution();

        /// <summary>
        /// The previous run of the import task now being run.
        /// </summary>
        public static PreviousTaskExecution Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// Whether the import runs its task again.
        /// </summary>
        public bool IsReImport { get; set; }

        /// <summary>
        /// The ids of the features the previous run made.
        /// </summary>
        public List<int> FeatureInstances { get; set; } = new List<int>();

        /// <summary>
        /// Forgets the previous run.
        /// </summary>
        public static void Reset()
        {
            s_Instance = new PreviousTaskExecution();
        }
    }
}
