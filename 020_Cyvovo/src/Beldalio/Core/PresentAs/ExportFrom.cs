namespace Cyvovo.Beldalio.Core.PresentAs
{
    /// <summary>
    /// Define the source to generate the drawing
    /// </summary>
    public enum ExportFrom
    {
        /// <summary>
        /// Refer to the active window to retrieve geometries/informations
        /// </summary>
        ActiveWindow,

        /// <summary>
        /// Use a task to generate the map
        /// </summary>
        Task
    }
}
