namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// What the task tree does on any of its task types: binds it (and all below it) to the model.
    /// </summary>
    internal interface ITaskTypeInternal
    {
        void SetModel(QuadriModel model);
    }
}
