using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for splitting a part of a ref link in two at a picked point; it runs its machine through its own <see cref="SplitRefLinkPartInteractionController"/>, which takes the ref link and date the
    /// network edit tool gives it.
    /// </summary>
    public class SplitRefLinkPartTool : RefLinkEditingToolBase
    {
        public SplitRefLinkPartTool(string toolId, string modusText)
            : base(toolId, modusText, new SplitRefLinkPartInteractionController())
        {
        }
    }
}
