/*
 * Interaction tool for connecting detailed ref links. It adds nothing to InteractionTool and only
 * passes the tool id, mode text and model-based controller to the base constructor.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
	public class ConnectDetailedRefLinkTool : InteractionTool
	{
		public ConnectDetailedRefLinkTool(string toolId, string modusText, ModelBasedInteractionControllerBase interactionController) : 
			base(toolId, modusText, interactionController)
		{
		}
	}
}
