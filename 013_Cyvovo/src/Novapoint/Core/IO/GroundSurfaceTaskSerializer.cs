/*
 * Builds the ground surface task type up front and passes it to the SurfaceTaskSerializer
 * constructor. It does not supply the definition through InitializeDefinition, which throws if
 * called.
 */
using System;
using System.Drawing;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class GroundSurfaceTaskSerializer : SurfaceTaskSerializer
    {
        public const string TAG = "SurfaceTool";

        public GroundSurfaceTaskSerializer()
            : base(SetupDefinition())
        {
        }
        /// <summary>
        /// Must be static because it runs in the constructor initializer, before the instance
        /// exists. It renders a 16 by 16 icon from the SVG resource and passes Version 1.20 to the
        /// definition, along with null and false arguments.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            Image icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ExplorerGroundSurface_svg", ConfigurationResources.ExplorerGroundSurface_svg, 16,16);

            return new TaskTypeDefinition(TAG, Resources.GroundSurfaceTaskSerializer_NAME, Resources.GroundSurfaceTaskSerializer_DESCRIPTION, icon, ConfigurationResources.ExplorerGroundSurface_svg,
                null, null, false, new Version(1, 20));
        }
        protected override TaskTypeDefinition InitializeDefinition()
        {
            throw new InvalidOperationException("InitializeDefinition should not be called on this class.");
        }
    }
}
