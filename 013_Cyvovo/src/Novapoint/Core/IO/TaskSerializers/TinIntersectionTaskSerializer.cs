using Cyvovo.Core.UI.Utils;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    ///<summary>
    ///This type defines the meta data for the TinIntersectionTask.
    ///With the aid of the definition it will be possible to work with task of this type in the
    ///object model otherwhise described in tasks.xml
    /// </summary>
    public class TinIntersectionTaskSerializer : AttachedProjectFileTaskSerializerBase
    {
        public const string TAG = "TinIntersection";

        /// <summary>
        /// The definition is built once per instance and handed to the base class before the
        /// constructor body runs.
        /// </summary>
        public TinIntersectionTaskSerializer() : base(SetupDefinition())
        {
        }

        private static TaskTypeDefinition SetupDefinition()
        {
            // This type declares no properties of its own.
            var taskProps = new TaskPropertyDefinition[0];

            // Unlike the TrimBIM serializer, the helper result is used without a null check, so a
            // null helper throws here.
            var svgHelper = BaseSvgImageHelper.Create();
            var icon = svgHelper.ConvertSvgToBitmap_FromResource("ModelingVolumes_svg", ConfigurationResources.ModelingVolumes_svg,
                16, 16);

            // Name and description come from the volume task resources.
            var taskParams = new TaskTypeDefinition(TAG,
                    Properties.Resources.VolumeTaskSerializer_NAME,
                    Properties.Resources.VolumeTaskSerializer_DESCRIPTION,
                    icon, ConfigurationResources.ModelingVolumes_svg, taskProps);
            return taskParams;
        }
    }
}
