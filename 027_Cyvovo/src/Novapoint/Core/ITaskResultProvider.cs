namespace Cyvovo.Novapoint.Core
{
    using Cyvovo.Core.Model;

    /// <summary>
    /// Gives the result of the tasks of one task type whose results are not features of the model (external
    /// models, map services, previews); registered in the task performer registry under its task type tag.
    /// </summary>
    public interface ITaskResultProvider
    {
        /// <summary>Gets the tag of the task type this provider serves.</summary>
        string TaskTypeDefinition { get; }

        /// <summary>True when <paramref name="taskDefinition"/> has a result this provider gives.</summary>
        bool HasResult(QuadriTaskDefinition taskDefinition);

        /// <summary>The result of <paramref name="taskDefinition"/>.</summary>
        IQuery GetTaskResult(QuadriTaskDefinition taskDefinition);
    }
}
