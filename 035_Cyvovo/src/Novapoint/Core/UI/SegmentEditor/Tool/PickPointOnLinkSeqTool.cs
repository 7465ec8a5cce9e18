/*
 * Interaction tool for picking a point on a link sequence, with status text that depends on which
 * of two pick actions is selected. Setting the action pushes the matching text into its
 * PickPointOnLinkSeqInteractionController, and leaving the tool resets the shared intersection
 * distance to its default.
 */
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.Network.Tools;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;
 

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool
{
    public class PickPointOnLinkSeqTool : InteractionTool
    {
        public enum PickPointActionEnum
        {
            LoadFeatureCrossPoint,
            FindChainageValue,
        }

        private PickPointActionEnum m_pickPointAction = PickPointActionEnum.LoadFeatureCrossPoint;

        public PickPointOnLinkSeqTool(string toolId, string modusText, ModelBasedInteractionControllerBase interactionController)
            : base(toolId, modusText, interactionController)
        {
        }

        protected override void Exit()
        {
            // Undoes the distance set by SharedToolManager.EnsurePickPointOnLinkSeq, so later
            // picking uses the default again.
            OsgEditionHelper.SetIntersectionDistance(OsgEditionHelper.GetDefaultIntersectionDistance());
            base.Exit();
        }

        public PickPointActionEnum PickPointAction
        {
            get
            {
                return m_pickPointAction;
            }
            set
            {
                m_pickPointAction = value;
                // The cast requires this controller type. ModusText is read after the field is
                // updated, so the controller receives the text for the new action.
                PickPointOnLinkSeqInteractionController interactionController = (PickPointOnLinkSeqInteractionController)InteractionController;
                interactionController.ModusText = ModusText;
            }
        }

        public override string ModusText
        {
            get
            {
                switch (m_pickPointAction)
                {
                    case PickPointActionEnum.LoadFeatureCrossPoint:
                        return Properties.Resources.PickPointOnRefLink;
                    case PickPointActionEnum.FindChainageValue:
                        return Properties.Resources.PickChainageValue;
                }
                // Reached only for enum values outside the two listed cases.
                return base.ModusText;
            }
        }
    }
}
