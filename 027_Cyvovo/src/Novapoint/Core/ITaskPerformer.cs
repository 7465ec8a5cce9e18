namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Performs the tasks of one task type (its <see cref="Tag"/>) with one <see cref="Verb"/>; registered in the
    /// <see cref="ITaskPerformerRegistry"/>.
    /// </summary>
    public interface ITaskPerformer
    {
        /// <summary>Gets what the performer does with a task.</summary>
        TaskPerformerVerb Verb { get; }

        /// <summary>Gets the task the performer is performing now, or null.</summary>
        QuadriTaskDefinition TaskBeingPerformed { get; }

        /// <summary>Gets the tag of the task type the performer performs.</summary>
        string Tag { get; }

        /// <summary>Gets the definition of the task type the performer performs.</summary>
        TaskTypeDefinition Definition { get; }

        /// <summary>Prepares the performer for a task; returns false if it cannot be prepared.</summary>
        bool Prepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition);

        /// <summary>Performs a task.</summary>
        void PerformTask(QuadriTaskDefinition taskDefinition);

        /// <summary>Tells whether the performer can perform a task.</summary>
        bool CanPerformTask(QuadriTaskDefinition taskDefinition);
    }
}
