using System.Drawing;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// The airport marking task. Is a special marking task.
    /// </summary>
    public class AirportMarkingTaskSerializer : MarkingTaskSerializerBase
    {
        /// <summary>
        /// Tag string used for identifying an airport marking task serializer.
        /// </summary>
        /// <remarks>This is the static type identifier for airport marking tasks.</remarks>
        public const string TAG = "AirportMarking";

        /// <summary>
        /// Initializes a new instance of the <see cref="AirportMarkingTaskSerializer"/> class.
        /// </summary>
        public AirportMarkingTaskSerializer()
            : base(new TaskTypeDefinition(TAG, Resources.AirportMarkingTaskSerializer_NAME, Resources.AirportMarkingTaskSerializer_DESCRIPTION, SvgAsBitmap(), ConfigurationResources.NovapointAirportMarking_svg, null))
        {
        }

        /// <summary>
        /// Renders the embedded SVG as a 16 by 16 bitmap to use as the task type icon.
        /// </summary>
        private static Image SvgAsBitmap()
        {
            return BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("NovapointAirportMarking_svg",
                ConfigurationResources.NovapointAirportMarking_svg, 16, 16);
        }
    }
}
