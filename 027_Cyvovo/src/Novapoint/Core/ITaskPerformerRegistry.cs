namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The task types the program knows, by tag, with the performers and result providers of each.
    /// </summary>
    public interface ITaskPerformerRegistry
    {
        /// <summary>Registers a task result provider.</summary>
        void Register(ITaskResultProvider taskResultProvider);

        /// <summary>Registers a task type definition.</summary>
        void Register(TaskTypeDefinition taskTypeDefinition);

        /// <summary>Registers a task performer (and its task type definition).</summary>
        void Register(ITaskPerformer taskPerformer);

        /// <summary>Gets the definition of the task type with a tag, or null.</summary>
        TaskTypeDefinition FindTaskTypeDefinition(string taskTypeTag);

        /// <summary>Gets the performer of the task type with a tag and a verb, or null.</summary>
        ITaskPerformer FindTaskPerformer(string taskTypeTag, TaskPerformerVerb verb);

        /// <summary>Gets the result provider of the task type with a tag, or null.</summary>
        ITaskResultProvider FindTaskResultProvider(string taskTypeTag);
    }
}
