namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Generic class that should be implemented by classes that have linked help.
    /// </summary>
    public interface IContextHelp
    {
        /// <summary>
        /// String containing the context sensitive help id to look for in the help file.
        /// </summary>
        string ContextHelpID { get; }
    }
}
