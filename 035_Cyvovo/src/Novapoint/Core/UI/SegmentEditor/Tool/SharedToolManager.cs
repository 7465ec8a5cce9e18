/*
 * Singleton that keeps one shared PickPointOnLinkSeqTool and routes tool activation through
 * NetworkToolIntegrator. EnsurePickPointOnLinkSeq reuses the tool it already holds, else one
 * registered under the fixed id, else creates and registers a new one. Each call then rebinds the
 * model, project, intersection distance and result callback. For a tool created here, results go
 * to the callback from the most recent call.
 */
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Core.Interaction;
using Cyvovo.Novapoint.Core.Network.Tools;
using Cyvovo.Core;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool
{
    public class SharedToolManager
    {
        public static readonly SharedToolManager Ins = new SharedToolManager();

        private Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool.PickPointOnLinkSeqTool m_pickPointOnLinkSeqTool = null;
        private InteractionResultDelegate m_pickPointResult = null;

        private SharedToolManager()
        {
        }

        public PickPointOnLinkSeqTool PickPointOnLinkSeq
        {
            get
            {
                return m_pickPointOnLinkSeqTool;
            }
        }

        public void ActivateTool(ToolBase tool)
        {
            ToolManager toolManager = ApplicationBase.Instance.ToolManager;
            // The tool joins the active comprehensive tool as a subtool when there is one.
            NetworkToolIntegrator.Ins.ActivateFindRouteTool(toolManager, tool);
        }

        public PickPointOnLinkSeqTool EnsurePickPointOnLinkSeq(
            QuadriModel model, double intersectionDistance, InteractionResultDelegate onResult)
        {
            ToolManager toolManager = ApplicationBase.Instance.ToolManager;

            if (m_pickPointOnLinkSeqTool == null)
            {
                string toolId = "SegmentEditor.PickPointOnRefLinkTool";
                m_pickPointOnLinkSeqTool = toolManager.Find(toolId) as PickPointOnLinkSeqTool;
                if (m_pickPointOnLinkSeqTool == null)
                {
                    // The controller calls back into OnPickPointResult rather than the caller's
                    // delegate, so later calls can swap the delegate without rebuilding the tool.
                    Cyvovo.Novapoint.Core.Network.Interactions.PickPointOnLinkSeqInteractionController interactionController =
                        new Cyvovo.Novapoint.Core.Network.Interactions.PickPointOnLinkSeqInteractionController(OnPickPointResult);

                    m_pickPointOnLinkSeqTool = new PickPointOnLinkSeqTool(toolId, Properties.Resources.PickPointOnRefLink, interactionController);
                    toolManager.Add(m_pickPointOnLinkSeqTool);
                }
            }
            // Model and project are set on both the tool and its controller on every call, even
            // when the tool is reused.
            m_pickPointOnLinkSeqTool.CurrentModel = model;
            Cyvovo.Novapoint.Core.Network.Interactions.PickPointOnLinkSeqInteractionController controller = m_pickPointOnLinkSeqTool.InteractionController as Cyvovo.Novapoint.Core.Network.Interactions.PickPointOnLinkSeqInteractionController;
            controller.CurrentModel = model;
            controller.CurrentProject = model.Project;

            // Stays in effect until the tool's Exit restores the default distance.
            OsgEditionHelper.SetIntersectionDistance(intersectionDistance);

            m_pickPointResult = onResult;
            return m_pickPointOnLinkSeqTool;
        }

        /// <summary>
        /// Results that arrive while no callback is set are dropped.
        /// </summary>
        private void OnPickPointResult(InteractionResult result)
        {
            if (m_pickPointResult != null)
                m_pickPointResult(result);
        }
    }
}
