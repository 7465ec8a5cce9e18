/*
 * Base for tools that edit a reference link. It exposes the current date and ref link of its
 * RefLinkEditingInteractionControllerBase, and both properties pass straight through to that
 * controller, which keeps the state.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
	public class RefLinkEditingToolBase : InteractionTool
	{
		public RefLinkEditingToolBase(string toolId, string modusText, RefLinkEditingInteractionControllerBase interactionController) :
			base(toolId, modusText, interactionController)
		{
		}

		/// <summary>
		/// Typed view of the controller given to the base constructor; CurrentDate and
		/// CurrentRefLink read and write through it.
		/// </summary>
		public RefLinkEditingInteractionControllerBase InteractionController => base.InteractionController as RefLinkEditingInteractionControllerBase;

	    public QuadriDateTime CurrentDate {
			get { return InteractionController.CurrentDate; }
			set { InteractionController.CurrentDate = value; }
		}

		public QuadriRefLink CurrentRefLink {
			get { return InteractionController.CurrentRefLink; }
			set { InteractionController.CurrentRefLink = value; }
		}
	}
}
