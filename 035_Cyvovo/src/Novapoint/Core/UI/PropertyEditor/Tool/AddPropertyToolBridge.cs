using System;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Tool;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.Tool
{
    /// <summary>
    /// How the segment editor works with the add property tool: the tool's object tool is found by its class name,
    /// its features edited on today's date. The tool has its own view (the property editor), so the segment editor
    /// keeps the editor it shows: in its link sequence editor features are added on the segments of the links.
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

        public override DateTime? GetToolCurrentDate(ToolManager toolManager, ComprehensiveTool comprehensiveTool)
        {
            return DateTime.Now;
        }
    }
}
