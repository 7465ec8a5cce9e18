using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// District heating task. It has no properties of its own beyond those of its base, and it uses
    /// a prebuilt 16 pixel icon instead of converting an SVG.
    /// </summary>
    public class DistrictHeatingTaskSerializer : AttachedProjectAndConversionFileTaskSerializerBase
    {
        /// <summary>
        /// Tag string used for identifying an district heating task serializer
        /// </summary>
        public const string TAG = "DistrictHeatingDesign";

        /// <summary>
        /// A constructor for base classes
        /// </summary>
        public DistrictHeatingTaskSerializer() : base(new TaskTypeDefinition(TAG, Resources.DistrictHeatingTaskSerializer_NAME, Resources.DistrictHeatingTaskSerializer_DESCRIPTION, ConfigurationResources.TaskType_DistrictHeating_16), false) 
        {
        }
    }
}
