namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// An interface of a config file manager.
    /// It provides relations and locating services.
    /// </summary>
    public interface IConfigurationFileManager
    {
        /// <summary>
        /// Adds an object that registers its config files to the Governor.
        /// </summary>
        /// <param name="configuration">ConfigurationBase.</param>
        void RegisterFileHandler(ConfigurationBase configuration);

        /// <summary>Removes an object that registers its config files to the Governor.
        /// </summary>
        /// <param name="configuration">The configuration to remove.</param>
        void UnregisterFileHandler(ConfigurationBase configuration);

        /// <summary>
        /// Returns base folder in which derived configuration files are located.
        /// </summary>
        string ConfigurationBaseFolder { get; }
    }
}
