namespace Cyvovo.Novapoint.Tools
{
    using Cyvovo.Core.Tools;

    /// <summary>
    /// Sub tool of the import and export process tools that holds the EDS task chosen for the
    /// run (see <see cref="EDSTaskToolOptions"/>).
    /// </summary>
    public class EDSTaskSelectionTool : ToolBase
    {
        /// <summary>
        /// Creates a new instance of EDSTaskSelectionTool.
        /// </summary>
        public EDSTaskSelectionTool() : base(true, new EDSTaskToolOptions())
        {
        }

        /// <summary>
        /// Get Options as EDSTaskToolOptions.
        /// </summary>
        public new EDSTaskToolOptions Options => (EDSTaskToolOptions)base.Options;
    }
}
