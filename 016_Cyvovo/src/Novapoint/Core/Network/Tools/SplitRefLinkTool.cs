using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for splitting a ref link in two at a picked point; it runs the split machine through its own
    /// <see cref="SplitRefLinkInteractionController"/>, which takes the ref link and date the network edit tool gives it.
    /// </summary>
    public class SplitRefLinkTool : RefLinkEditingToolBase
    {
        public SplitRefLinkTool(string toolId, string modusText)
            : base(toolId, modusText, new SplitRefLinkInteractionController())
        {
        }
    }
}
