using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for giving the selected ref links a node of their own at the node picked; it runs its machine through its own <see cref="DisconnectRefLinkInteractionController"/>, which takes the ref link and date the
    /// network edit tool gives it.
    /// </summary>
    public class DisconnectTool : RefLinkEditingToolBase
    {
        public DisconnectTool(string toolId, string modusText)
            : base(toolId, modusText, new DisconnectRefLinkInteractionController())
        {
        }
    }
}
