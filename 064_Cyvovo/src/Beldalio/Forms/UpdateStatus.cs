namespace Cyvovo.Beldalio.Forms
{
    using System.ComponentModel;
    using Cyvovo.Core.SystemComponent;
    using Cyvovo.Beldalio.Properties;
    using Cyvovo.Core;
    using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;
    /// <summary>
    /// Defines the different status
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum UpdateStatus
    {
        /// <summary>
        /// Indicating require update
        /// </summary>
        [LocalizedDescription("UpgradeTaskUI_Status_NoUpdated", typeof(ConfigurationResources))]
        RequireUpdate,

        /// <summary>
        /// Indicating updating in progress
        /// </summary>
        [LocalizedDescription("UpgradeTaskUI_Status_Inprogress", typeof(ConfigurationResources))]
        InProgress,

        /// <summary>
        /// Indicating waiting to be updated
        /// </summary>
        [LocalizedDescription("UpgradeTaskUI_Status_Waiting", typeof(ConfigurationResources))]
        Waiting,

        /// <summary>
        /// Indicating successfully updated
        /// </summary>
        [LocalizedDescription("UpgradeTaskUI_Status_Updated", typeof(ConfigurationResources))]
        Updated,

        /// <summary>
        /// Indicating updating failed
        /// </summary>
        [LocalizedDescription("UpgradeTaskUI_Status_Failed", typeof(ConfigurationResources))]
        Failed,

        /// <summary>
        /// Indicating read only with no update needed
        /// </summary>
        [LocalizedDescription("UpgradeTaskUI_Status_ReadOnly", typeof(ConfigurationResources))]
        ReadOnly
    }
}
