namespace Cyvovo.Beldalio.ImExBeldalio
{
    /// <summary>
    /// Interface that sets and gets the export task name.
    /// </summary>
    public interface IExportTaskName
    {
        /// <summary>
        /// Get or set the export task name
        /// </summary>
        string TaskName { get; set; }
    }
}
