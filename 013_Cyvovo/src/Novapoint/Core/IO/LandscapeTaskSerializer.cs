using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Landscape task. It has no properties of its own beyond those of its base, and it uses a
    /// prebuilt 16 pixel icon resource.
    /// </summary>
    public class LandscapeTaskSerializer : AttachedProjectAndConversionFileTaskSerializerBase
    {
        /// <summary>
        /// Tag string used for identifying an Landscape task serializer
        /// </summary>
        public const string TAG = "Landscape";

        /// <summary>
        /// A constructor for base classes
        /// </summary>
        public LandscapeTaskSerializer() : base(new TaskTypeDefinition(TAG, Resources.LandscapeTaskSerializer_NAME, Resources.LandscapeTaskSerializer_DESCRIPTION, ConfigurationResources.TaskType_Landscape_16), false)
        {
        }
    }
}
