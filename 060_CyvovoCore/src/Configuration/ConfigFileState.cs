namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Defines the configuration file states.
    /// </summary>
    public enum ConfigFileState
    {
        /// <summary>
        /// New file.
        /// Contents of the file don't match with the 'original' configuration file.
        /// </summary>
        New,

        /// <summary>
        /// Original configuration file modified after saving.
        /// </summary>
        OutOfDate,

        /// <summary>
        /// Only used with the current config file.
        /// Contents of the file are private and the file should not be written to disk.
        /// </summary>
        Private,

        /// <summary>
        /// Only used for new files.
        /// File is not required at the next start and can silently be removed without losing information.
        /// </summary>
        Removable,

        /// <summary>
        /// File content identical to original config file.
        /// </summary>
        UpToDate,

        /// <summary>
        /// No corresponding config file found.
        /// </summary>
        None
    }
}
