using System;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// This task serializer reads and writes tasks to and from the storage.
    /// </summary>
    public class WaterwayTaskSerializer : RoadTaskSerializerBase
    {
        /// <summary>
        /// The tag identifies this task type in storage, so changing it breaks reading tasks that
        /// were already stored under it.
        /// </summary>
        public const string TAG = "WaterwayDesign";

        public WaterwayTaskSerializer()
            : base(SetupDefinition())
        {
        }

        /// <summary>
        /// The TaskDefinition is a static definition class that defines the type of task and with a set of properties. 
        /// Creation of this definition should be lightweight.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // Declares no task properties of its own; whatever this task stores comes from
            // RoadTaskSerializerBase.
            return new TaskTypeDefinition(
                TAG,
                Resources.WaterwayTaskSerializer_NAME,
                Resources.WaterwayTaskSerializer_DESCRIPTION,
                BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource(nameof(ConfigurationResources.NovapointWaterway_svg), ConfigurationResources.NovapointWaterway_svg, 16, 16), // The icon, 16x16 pixels
                ConfigurationResources.NovapointWaterway_svg,
                new TaskPropertyDefinition[0],
                null,
                false,
                new Version(2, 0)); // Module version
        }
    }
}
