namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Why a task performer is prepared for a task (see <see cref="ITaskPerformer.Prepare"/>).
    /// </summary>
    public enum TaskPerformerPrepareMode
    {
        /// <summary>The performer is prepared to be activated on the task.</summary>
        Activate
    }
}
