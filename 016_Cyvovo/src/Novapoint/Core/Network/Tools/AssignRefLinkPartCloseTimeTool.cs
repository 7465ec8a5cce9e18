/*
 * Tool whose activation depends on the current selection. It is enabled when at least one selected
 * item is a non-read-only QuadriNetElementItem of type RefLink, or a QuadriRefLinkPart whose
 * owning ref link is not read-only.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
	public class AssignRefLinkPartCloseTimeTool : InteractionTool
	{
		public AssignRefLinkPartCloseTimeTool(string toolId, string modusText,
		                                ModelBasedInteractionControllerBase interactionController) :
			base(toolId, modusText, interactionController)
		{
		}

		#region InteractionTool overrides

		public override bool CanActivate(ToolActivationArgs args)
		{
			// Returns true at the first qualifying item. An empty selection, or one holding only
			// read-only or unrelated items, gives false.
			foreach (Cyvovo.Core.Model.SelectedItemBase si in SelectManager.Instance.CurrentSelection)
			{
				var ne = si.ObjectItem as QuadriNetElementItem;

				if (null != ne
				    && QuadriNetElementItemType.RefLink == ne.NetElementType
				    && false == ne.IsReadOnly)
					return true;

				var refLinkPart = si.ObjectItem as QuadriRefLinkPart;

				if (null != refLinkPart && false == refLinkPart.RefLink.IsReadOnly)
					return true;
			}

			return false;
		}

		#endregion
	}
}
