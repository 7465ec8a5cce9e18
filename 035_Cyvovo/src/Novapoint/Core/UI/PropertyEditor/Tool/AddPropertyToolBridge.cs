using System;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Tool;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.Tool
{
    /// <summary>
    /// How the segment editor works with the add property tool: the tool's object tool is found by its class name,
    /// its features are edited in the feature editor, on today's date.
    /// </summary>
    public class AddPropertyToolBridge : NetworkToolBridgeBase
    {
        public override string ObjectToolTypeName
        {
            get
            {
                return "AddPropertyTool";
            }
        }

        public override ActivateControl RequireEditor
        {
            get
            {
                return ActivateControl.FeatureControl;
            }
        }

        public override DateTime? GetToolCurrentDate(ToolManager toolManager, ComprehensiveTool comprehensiveTool)
        {
            return DateTime.Now;
        }
    }
}
