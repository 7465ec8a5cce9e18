 
/*
 * Defines the PROPERTY_TOOL task type with its text, tooltip, an empty property list, and an icon
 * scaled from the 32-pixel segment editor image down to 16×16.
 */
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;



namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool
{
    public class PropertyToolTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "PROPERTY_TOOL";

        protected override TaskTypeDefinition InitializeDefinition()
        {
            return new TaskTypeDefinition(TAG, Resources.PropertyToolText, Resources.PropertyToolTooltipDesc,
                new System.Drawing.Bitmap(ConfigurationResources.SegmentEditor_32, new System.Drawing.Size(16, 16)), new TaskPropertyDefinition[] { });
        }
    }
}
