namespace Cyvovo.Beldalio.ImExBeldalio
{
    /// <summary>
    /// Returns the final file location, which can differ from the folder passed in.
    /// </summary>
    public interface IExportConnectFolder
    {
        /// <summary>
        /// Export current file to a configured destination path
        /// </summary>
        /// <param name="path">The destination folder path.</param>
        /// <returns>The destination of the exported file.</returns>
        string ExportConnectFolder(string path);
    }
}
