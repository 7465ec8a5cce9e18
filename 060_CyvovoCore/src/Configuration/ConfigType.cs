#pragma warning disable 1591      // disable XMLdoc warning
namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Defines the configuration types in one product.
    /// </summary>
    public enum ConfigType
    {
        /// <summary>
        /// System default.
        /// User can't change this configuration and not save this in the filesystem.
        /// </summary>
        Default,

        /// <summary>
        /// Current value of the program settings.
        /// </summary>
        CurrentConfig,

        /// <summary>
        /// User defined 'standard' value of configuration
        /// </summary>
        UserDefined,

        /// <summary>
        /// Configuration has been set at project (architect) level and will always apply.
        /// </summary>
        ProjectRule
    }
}
#pragma warning restore 1591
