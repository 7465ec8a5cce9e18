using System;
using System.Collections.Generic;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
namespace Cyvovo.Core.Actions
{
    /// <summary>
    /// A ToolAction is an action that activates a Tool.
    /// </summary>
    public class ToolAction : ActionBase
    {
        private readonly ToolBase m_Tool;
        private Dictionary<string, ActionBase> m_SubActions;

        /// <summary>
        /// Initializes a new instance of ToolAction to wrap the specified tool.
        /// </summary>
        /// <param name="tool">The tool to wrap.</param>
        public ToolAction(ToolBase tool)
            : this(tool, null)
        {
        }

        /// <summary>
        /// Uses the tool's ToolID as its id, so sub actions of two tools with the same ToolID would
        /// collide.
        /// </summary>
        public ToolAction(ToolBase tool, string parentActionId)
            : base(GetActionIdForTool(tool), tool.GetType().Name, string.Empty, parentActionId)
        {
            m_Tool = tool;

            // We do not want toolactions for every tool
            // just for all the comprehensive ones
            ComprehensiveTool compTool = tool as ComprehensiveTool;
            if (null != compTool)
            {
                foreach (ToolBase subTool in compTool.Tools)
                {
                    AddSubAction(new ToolAction(subTool, FullId));
                }
            }

            // create an action for each method that has the ActionMethod attribute
            foreach (MethodInfo actionMethod in tool.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (actionMethod.IsDefined(typeof(ActionMethodAttribute), true))
                {
                    AddSubAction(new Action(actionMethod.Name, tool, actionMethod, FullId));
                }
            }

            // The handler is never detached here, so the tool keeps this action alive for as long
            // as the tool lives.
            tool.IsActiveChanged += ToolIsActiveChanged;
        }

        /// <summary>
        /// Gets the Tool that the action is linked to.
        /// </summary>
        public ToolBase Tool
        {
            get
            {
                return m_Tool;
            }
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        public override void Execute()
        {
            Execute(null);
        }

        /// <summary>
        /// Sets the target and executes the action.
        /// </summary>
        /// <param name="target"></param>
        public override void Execute(object target)
        {
            // The mode is set on the args before CanActivate, so an args object passed in as
            // target is changed by the caller's call.
            ToolActivationArgs args = GetActivationArgs(target);
            args.ToolMode = ToolMode.Create;

            ToolManager mgr = ApplicationBase.Instance.ToolManager;
            if (mgr.CanActivate(m_Tool, args))
            {
                m_Log.DebugFormat("Executing tool action '{0}'", FullId);
                mgr.Activate(m_Tool, args);
                ActionReport.InitiateUsageReport(m_AnalyticsService, FullId, "", "", "");
            }
            else
            {
                m_Log.WarnFormat("Tool '{0}' cannot be activated!", Id);
            }
        }

        /// <summary>
        /// Return true if the tool can be activated.
        /// </summary>
        /// <returns>True if the tool can be activated at the time.</returns>
        public override bool IsAllowedToRun(object target)
        {
            bool allowed = base.IsAllowedToRun(target);
            if (allowed)
            {
                // Asks the tool manager with args that have no ToolMode set, unlike Execute, which
                // sets Create.
                allowed = ApplicationBase.Instance.ToolManager.CanActivate(m_Tool, GetActivationArgs(target));
            }
            return allowed;
        }

        /// <summary>
        /// Updates the action.
        /// The tool action updates all the sub actions
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (null != m_SubActions)
            {
                foreach (ActionBase action in m_SubActions.Values)
                {
                    action.Update();
                }
            }
        }

        /// <summary>
        /// Returns the subaction for the given sub action id.
        /// eg: FileExportTool:DXF, where DXF is a subaction of FileExportTool.
        /// </summary>
        /// <param name="subActionId">The partial id without first the partial id of chained previous sub actions and the base action.</param>
        /// <returns>The action or null if not found.</returns>
        public override ActionBase GetSubAction(string subActionId)
        {
            ActionBase subAction = null;
            if (null != m_SubActions)
            {
                int separationIndex = subActionId.IndexOf(':');
                if (separationIndex >= 0)
                {
                    string firstSubActionFragment = subActionId.Substring(0, separationIndex);
                    string chainedSubActionBase = subActionId.Substring(separationIndex + 1);
                    ActionBase chainedSubAction;
                    if (m_SubActions.TryGetValue(firstSubActionFragment, out chainedSubAction))
                    {
                        subAction = chainedSubAction.GetSubAction(chainedSubActionBase);
                    }
                }
                else if (!m_SubActions.TryGetValue(subActionId, out subAction))
                {
                    subAction = null;  // no subaction, then no action
                }
            }
            return subAction;
        }

        private void ToolIsActiveChanged(object sender, EventArgs e)
        {
            Checked = Tool.IsActive;
        }

        private ToolActivationArgs GetActivationArgs(object target)
        {
            return (target as ToolActivationArgs) ?? m_Tool.CreateActivationArgs(target);
        }

        /// <summary>
        /// A second sub action with the same id is logged and dropped, and the first one is kept.
        /// </summary>
        public void AddSubAction(ActionBase subAction)
        {
            if (subAction == null)
            {
                throw new ArgumentNullException("subAction");
            }
            if (null == m_SubActions)
            {
                m_SubActions = new Dictionary<string, ActionBase>();
            }
            if (!m_SubActions.ContainsKey(subAction.Id))
            {
                m_SubActions.Add(subAction.Id, subAction);
                return;
            }
            m_Log.ErrorFormat("Subaction with id {0} already defined for parent {1}", subAction.Id, m_Tool.ToolID);
        }

        private static string GetActionIdForTool(ToolBase tool)
        {
            if (tool == null)
            {
                throw new ArgumentNullException("tool");
            }
            return tool.ToolID;
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
