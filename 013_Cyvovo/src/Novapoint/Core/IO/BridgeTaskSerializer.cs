using System.Diagnostics.CodeAnalysis;
using System.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Task serializer for the Bridge Task
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "No reasonable way to reduce this further.")]
    public class BridgeTaskSerializer : RoadReferencedTaskSerializerBase
    {
        /// <summary>Typetag for serialization</summary>
        public const string TAG = "BridgeDesign";

        /// <summary>
        /// Default constructor for BridgeTaskSerializer
        /// </summary>
        public BridgeTaskSerializer()
            : base(SetupDefinition())
        {
        }

        /// <summary>
        /// Built on every construction, including the 16 by 16 bitmap conversion of the bridge
        /// icon, so each serializer gets its own definition instance.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // Load image
            var image = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("NovapointBridge_svg", ConfigurationResources.NovapointBridge_svg, 16, 16);

            // Return the task definition that we want to be registered
            return new TaskTypeDefinition(
                TAG, Properties.Resources.BridgeTaskSerializer_NAME, Properties.Resources.BridgeTaskSerializer_DESCRIPTION,
                    image,ConfigurationResources.NovapointBridge_svg, null, null, false, m_CurrentVersion);
        }

        /// <summary>Current version of the bridge task type</summary>
        /// <remarks>Current version: 2.0</remarks>
        private static readonly System.Version m_CurrentVersion = new System.Version(2, 0);
    }
}
