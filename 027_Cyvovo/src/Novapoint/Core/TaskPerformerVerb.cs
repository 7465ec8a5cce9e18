namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// What a task performer does with a task; the task performer registry finds a performer by its task type tag
    /// and this verb.
    /// </summary>
    public enum TaskPerformerVerb
    {
        Undefined,
        None,
        AddOrModify,
        ApplyNetTool,
        AutorunTask,
        Build,
        Calculate,
        Collect,
        Connect,
        Create,
        Design,
        Do,
        DoMethod,
        Edit,
        EditTask,
        EditWithSampleOutput,
        Execute,
        Exhibit,
        Export,
        Import,
        Insert,
        Link,
        Maintenance,
        Modify,
        OSGPropertyEditor,
        Open,
        Output,
        Perform,
        Propose,
        Read,
        Run,
        Show,
        Transform,
        Update,
        Watershed,
    }
}
