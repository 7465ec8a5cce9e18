/*
 * Outcome codes for upgrading one alignment task. Each value except Upgraded names a reason the
 * upgrade stopped or was skipped, so a caller can tell the user why.
 */
using System.ComponentModel;
using Cyvovo.Core.SystemComponent;
using Cyvovo.Beldalio.Properties;
using Cyvovo.Core;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.TaskUpgrading
{
    /// <summary>
    /// The type converter and the LocalizedDescription attributes link each value to a resource key
    /// in ConfigurationResources, so the value can be shown as localized text rather than as its
    /// member name.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    internal enum AlignmentTaskMigrationResult
    {
        /// <summary>
        /// Undefined is value 0, the default of the enum, and it uses the not-updated text, so a
        /// result that was never set reads as not updated.
        /// </summary>
        [LocalizedDescription("UpgradeAlignmentTask_Result_NoUpdated", typeof(ConfigurationResources))]
        Undefined,

        [LocalizedDescription("UpgradeAlignmentTask_Result_Upgraded", typeof(ConfigurationResources))]
        Upgraded,

        [LocalizedDescription("UpgradeAlignmentTask_Result_AlignmentTaskIsNull", typeof(ConfigurationResources))]
        AlignmentTaskIsNull,

        [LocalizedDescription("UpgradeAlignmentTask_Result_DesignTaskIsNull", typeof(ConfigurationResources))]
        DesignTaskIsNull,

        [LocalizedDescription("UpgradeAlignmentTask_Result_ApplyFromTemplateFailed", typeof(ConfigurationResources))]
        ApplyFromTemplateFailed,

        /// <summary>
        /// The template could not be applied, whether it was a chosen template or the default one.
        /// </summary>
        [LocalizedDescription("UpgradeAlignmentTask_Result_ApplyFromDefaultTemplateFailed", typeof(ConfigurationResources))]
        ApplyFromDefaultTemplateFailed,

        [LocalizedDescription("UpgradeAlignmentTask_Result_CreateResultFailed", typeof(ConfigurationResources))]
        CreateResultFailed,

        [LocalizedDescription("UpgradeAlignmentTask_Result_CopyCurveAndNetworkFailed", typeof(ConfigurationResources))]
        CopyCurveAndNetworkFailed,

        /// <summary>
        /// Either the feature or the spatial part of the alignment could not be found.
        /// </summary>
        [LocalizedDescription("UpgradeAlignmentTask_Result_AlignmentFeatureMissing", typeof(ConfigurationResources))]
        AlignmentFeatureMissing,

        [LocalizedDescription("UpgradeAlignmentTask_Result_AlignmentSpatialMissing", typeof(ConfigurationResources))]
        AlignmentSpatialMissing,

        [LocalizedDescription("UpgradeAlignmentTask_Result_TemplateMissing", typeof(ConfigurationResources))]
        TemplateMissing,

        [LocalizedDescription("UpgradeAlignmentTask_Result_AlignmentTaskIsReadOnly", typeof(ConfigurationResources))]
        AlignmentTaskIsReadOnly,
    }
}   
