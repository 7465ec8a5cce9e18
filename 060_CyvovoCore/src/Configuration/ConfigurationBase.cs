using System;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Where an application keeps its configuration: the user's settings, layout and log files,
    /// the DTD folder, and the configuration and layout files of its extensions. The file managers
    /// registered on <see cref="CopyingFilesToUserData"/> and <see cref="DeletingUserDataFiles"/>
    /// copy the installed configuration to the user's folder, or delete the user's copy.
    /// </summary>
    public abstract class ConfigurationBase
    {
        /// <summary>
        /// The user's settings file.
        /// </summary>
        public abstract string SettingsFilename { get; }

        /// <summary>
        /// The user's layout of the main window.
        /// </summary>
        public abstract string LayoutFilename { get; }

        /// <summary>
        /// The user's layout of the dock views.
        /// </summary>
        public abstract string UserLayoutDevExViewsFilename { get; }

        /// <summary>
        /// The folder the application writes its logs to.
        /// </summary>
        public abstract string ApplicationLogPath { get; }

        /// <summary>
        /// The folder of the DTDs the configuration files refer to.
        /// </summary>
        public abstract string DtdFolder { get; }

        /// <summary>
        /// The configuration file of the extension that the extensions file names by config.
        /// </summary>
        public abstract string GetExtensionFilename(string config);

        /// <summary>
        /// The layout file of the extension with the given name and configuration file.
        /// </summary>
        public abstract string GetExtensionLayoutFilename(string name, string filename);

        /// <summary>
        /// Raised by <see cref="CopyFilesToUserData"/>; each file manager copies its files.
        /// </summary>
        public event EventHandler CopyingFilesToUserData;

        /// <summary>
        /// Raised by <see cref="DeleteUserDataFiles"/>; each file manager deletes its user files.
        /// </summary>
        public event EventHandler DeletingUserDataFiles;

        /// <summary>
        /// Brings the installed configuration files the user has no copy of to the user's folder.
        /// </summary>
        public void CopyFilesToUserData()
        {
            CopyingFilesToUserData?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Deletes the user's copies, so that the installed configuration is used again.
        /// </summary>
        public void DeleteUserDataFiles()
        {
            DeletingUserDataFiles?.Invoke(this, EventArgs.Empty);
        }
    }
}
