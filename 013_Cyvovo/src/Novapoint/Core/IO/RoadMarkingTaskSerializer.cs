using System.Diagnostics.CodeAnalysis;
using System.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Task serializer for task of Road Marking tool, this allows to tarnsfer EcFile to Active Model
    /// </summary>
    public class RoadMarkingTaskSerializer : MarkingTaskSerializerBase
    {
        /// <summary>Type tag of this task</summary>
        public const string TAG = "RoadMarking";

        /// <summary>
        /// Default constructor for RoadMarkingTaskSerializer
        /// </summary>
        public RoadMarkingTaskSerializer()
            : base(new TaskTypeDefinition("RoadMarking", Properties.Resources.RoadMarkingTaskSerializer_NAME, Properties.Resources.RoadMarkingTaskSerializer_DESCRIPTION, SvgAsBitmap(), ConfigurationResources.NovapointRoadMarking_svg, null))
        {
        }

        /// <summary>
        /// Called inside the constructor initializer, so the icon is converted again for every new
        /// instance.
        /// </summary>
        private static System.Drawing.Image SvgAsBitmap()
        {
            return Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("NovapointRoadMarking_svg", ConfigurationResources.NovapointRoadMarking_svg, 16, 16);
        }
    }
}
