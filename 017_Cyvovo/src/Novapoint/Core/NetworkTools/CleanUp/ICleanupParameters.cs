namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
    /// <summary>
    /// The parameters of one cleanup method, as its <see cref="MethodExecuter.Options"/> holds them
    /// and its <see cref="ICleanupParameterEditor"/> edits them.
    /// </summary>
    public interface ICleanupParameters
    {
    }
}
