namespace Cyvovo.Beldalio.Toolkits
{
    /// <summary>
    /// Modes of operation for each time we are doing an import. Each import mode has different rules for what happens when an 
    /// import is run in one of these modes
    /// </summary>
    public enum ImportExecutionMode
    {
        /// <summary>
        /// The import is ran by pressing the button manually. This is the only time duplicate datasets checks are performed
        /// </summary>
        MANUAL,

        /// <summary>
        /// The import is ran by rerun task(s). At this time the export/import parameters are read from the saved tasks and are not mutable
        /// </summary>
        TASK_RERUN,

        /// <summary>
        /// The import is ran by using a template file. In this mode the export/import parameters are set from the contents of the template and
        /// are not mutable
        /// </summary>
        TEMPLATE,
        
        /// <summary>
        /// The import is ran by rerun task batch
        /// </summary>
        TASK_RERUNBATCH
    }
}
