namespace Cyvovo.Core.Actions
{
    /// <summary>
    /// Implemented by objects that provide an identifier for their instance.
    /// </summary>
    public interface IInstanceId
    {
        /// <summary>
        /// Returns the identifier of the instance.
        /// </summary>
        string GetId();
    }
}
