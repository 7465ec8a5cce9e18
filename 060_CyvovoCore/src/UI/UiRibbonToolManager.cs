using System;
using System.Collections.Generic;
using System.Reflection;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Shows the ribbon options of the active tools: each <see cref="RibbonToolOptionsControl"/>
    /// the ribbon configuration names is shown while its tool is active and hidden otherwise. It
    /// also holds the actions of the finish chunk, which confirm or cancel the active
    /// comprehensive tool.
    /// </summary>
    public class UiRibbonToolManager
    {
        private readonly List<RibbonToolOptionsControl> m_Controls = new List<RibbonToolOptionsControl>();
        private ToolManager m_ToolManager;

        /// <summary>
        /// Confirms the active comprehensive tool (the finish button).
        /// </summary>
        public static ActionBase FinishComprehensiveAction { get; } = new ComprehensiveToolAction("FinishComprehensiveAction", Cyvovo.Core.Properties.Resources.FinishButtonText, ComprehensiveToolAction.Command.Finish);

        /// <summary>
        /// Confirms the active comprehensive tool without blocking the UI while it finishes.
        /// </summary>
        public static ActionBase FinishComprehensiveActionAsync { get; } = new ComprehensiveToolAction("FinishComprehensiveActionAsync", Cyvovo.Core.Properties.Resources.FinishButtonText, ComprehensiveToolAction.Command.FinishAsync);

        /// <summary>
        /// Cancels the active comprehensive tool (the cancel button).
        /// </summary>
        public static ActionBase CancelComprehensiveAction { get; } = new ComprehensiveToolAction("CancelComprehensiveAction", Cyvovo.Core.Properties.Resources.FinishChunkCancelText, ComprehensiveToolAction.Command.Cancel);

        /// <summary>
        /// Binds a control to the action of its tool; it is shown while that tool is active.
        /// </summary>
        public void RegisterRibbonToolOptionsControl(RibbonToolOptionsControl control, ToolAction toolAction)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            if (toolAction == null)
            {
                throw new ArgumentNullException("toolAction");
            }
            control.Bind(toolAction);
            m_Controls.Add(control);
            if (m_ToolManager != null)
            {
                UpdateControls();
            }
        }

        /// <summary>
        /// Called when the ribbon configuration has been read: follows the tool manager from now
        /// on, lets the action manager keep the finish actions up to date and shows the options of
        /// the tools active now.
        /// </summary>
        public void FinishInitialization()
        {
            ApplicationBase application = ApplicationBase.Instance;
            if (application == null)
            {
                return;
            }
            if (m_ToolManager == null)
            {
                m_ToolManager = application.ToolManager;
                m_ToolManager.ActiveToolChanged += ToolManager_ActiveToolChanged;
            }
            ActionManager actionManager = application.ActionManager;
            foreach (ActionBase action in new[] { FinishComprehensiveAction, FinishComprehensiveActionAsync, CancelComprehensiveAction })
            {
                if (actionManager != null && actionManager.Find(action.Id) == null)
                {
                    actionManager.Add(action);
                }
            }
            UpdateControls();
        }

        private void ToolManager_ActiveToolChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Hides the controls of the tools no longer active before showing those of the active ones.
        /// </summary>
        private void UpdateControls()
        {
            foreach (RibbonToolOptionsControl control in m_Controls)
            {
                if (!IsToolActive(control))
                {
                    control.Hide();
                }
            }
            foreach (RibbonToolOptionsControl control in m_Controls)
            {
                if (IsToolActive(control))
                {
                    control.Show();
                }
            }
        }

        /// <summary>
        /// A tool is active while it is on the tool stack; a step of a comprehensive tool (a sub
        /// tool its parent hands on as it is entered) while its parent is active.
        /// </summary>
        private bool IsToolActive(RibbonToolOptionsControl control)
        {
            ToolBase tool = control.ToolAction?.Tool;
            if (tool == null)
            {
                return false;
            }
            ComprehensiveTool parent = m_ToolManager?.ActiveComprehensiveTool;
            return tool.IsActive || (tool.IsSubTool && parent != null && parent.Tools.Contains(tool));
        }

        /// <summary>
        /// Confirms or cancels the active comprehensive tool of the application.
        /// </summary>
        private sealed class ComprehensiveToolAction : ActionBase
        {
            public enum Command
            {
                Finish,
                FinishAsync,
                Cancel
            }

            private readonly Command m_Command;

            /// <summary>
            /// The text is the finish chunk's button's: a button shows its action's text.
            /// </summary>
            public ComprehensiveToolAction(string id, string text, Command command)
                : base(typeof(UiRibbonToolManager).FullName + "." + id, text, string.Empty, null)
            {
                m_Command = command;
            }

            public override void Execute()
            {
                ToolManager toolManager = ApplicationBase.Instance.ToolManager;
                switch (m_Command)
                {
                    case Command.Finish:
                        // A tool that confirms asynchronously (IsAsyncEnabled) refuses the synchronous
                        // confirm: its finish runs without blocking the UI.
                        if (toolManager.ActiveComprehensiveTool?.IsAsyncEnabled == true)
                        {
                            FinishAsync(toolManager);
                        }
                        else
                        {
                            toolManager.ConfirmActiveComprehensiveTool();
                        }
                        break;
                    case Command.FinishAsync:
                        FinishAsync(toolManager);
                        break;
                    case Command.Cancel:
                        toolManager.CancelActiveComprehensiveTool();
                        break;
                }
            }

            public override bool IsAllowedToRun(object target)
            {
                ToolManager toolManager = ApplicationBase.Instance?.ToolManager;
                if (toolManager == null)
                {
                    return false;
                }
                return m_Command == Command.Cancel
                    ? toolManager.ActiveComprehensiveTool != null
                    : toolManager.CanConfirmActiveComprehensiveTool();
            }

            private static async void FinishAsync(ToolManager toolManager)
            {
                try
                {
                    await toolManager.ConfirmActiveComprehensiveToolAsync();
                }
                catch (Exception e)
                {
                    m_Log.Error("Finishing the active tool failed", e);
                }
            }
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
