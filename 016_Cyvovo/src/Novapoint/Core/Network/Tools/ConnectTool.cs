using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for connecting a ref link to another at a picked point; it runs its machine through its own <see cref="ConnectRefLinkInteractionController"/>, which takes the ref link and date the
    /// network edit tool gives it.
    /// </summary>
    public class ConnectTool : RefLinkEditingToolBase
    {
        public ConnectTool(string toolId, string modusText)
            : base(toolId, modusText, new ConnectRefLinkInteractionController())
        {
        }
    }
}
