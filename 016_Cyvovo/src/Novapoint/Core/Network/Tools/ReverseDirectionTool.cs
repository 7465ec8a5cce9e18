using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for turning a ref link (or a part of it) round; it runs its machine through its own <see cref="ReverseRefLinkDirectionCommandInteractionController"/>, which takes the ref link and date the
    /// network edit tool gives it.
    /// </summary>
    public class ReverseDirectionTool : RefLinkEditingToolBase
    {
        public ReverseDirectionTool(string toolId, string modusText)
            : base(toolId, modusText, new ReverseRefLinkDirectionCommandInteractionController())
        {
        }
    }
}
