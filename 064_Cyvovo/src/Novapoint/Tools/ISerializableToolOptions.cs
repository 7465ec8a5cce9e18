namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Options of a tool that an import runs as a sub tool (a tool of an extension), kept as one string: the
    /// import task stores it, and a re-run of the task hands it back to the tool.
    /// </summary>
    public interface ISerializableToolOptions
    {
        /// <summary>The options as stored in the import task; empty for none.</summary>
        string SerializedOptions { get; set; }
    }
}
