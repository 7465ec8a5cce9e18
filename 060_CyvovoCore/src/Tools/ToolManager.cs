using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Cyvovo.Core.Collections;

namespace Cyvovo.Core.Tools
{
	/// <summary>
	/// Manages/keeps track of the tools and the active tool.
	/// </summary>
	public class ToolManager : Application.ICancelHandler
	{
		private readonly Stack<ToolBase> m_ToolStack = new Stack<ToolBase>();
		private readonly Collections.ObservableCollection<ToolBase> m_Tools = new Collections.ObservableCollection<ToolBase>();

        public ToolManager()
        {
        }
        /// <summary>
        /// Returns a read only list of tools, in no particular order.
        /// A tool must be added before it's possible to activate it.
        /// </summary>
        public ReadOnlyCollection<ToolBase> Tools => new ReadOnlyCollection<ToolBase>(m_Tools);

        /// <summary>
        /// Retrieves the currently active tool.
        /// </summary>
        public ToolBase ActiveTool => m_ToolStack.Count > 0 ? m_ToolStack.Peek() : null;

        private ToolBase m_AccessibleTool;

        /// <summary>
        /// The event that will be invoked when the AccessibleTool property changes value.
        /// </summary>
        public event EventHandler AccessibleToolChanged;
        /// <summary>
        /// The event that will be invoked when the active tool changes.
        /// </summary>
        public event EventHandler ActiveToolChanged;

        /// <summary>
        /// Get or set the currently accessible tool. What tools should be accessible
        /// is up to the client to decide.
        /// </summary>
        public ToolBase AccessibleTool
        {
            get => m_AccessibleTool;
            set
            {
                m_AccessibleTool = value;
                NotifyAccessibleToolChanged();
            }
        }

        /// <summary>
        /// Checks activation in Edit mode only and does not activate anything; on success the tool
        /// becomes the AccessibleTool, and on a null tool or refusal nothing changes.
        /// </summary>
        public bool PrepareTool(ToolBase tool)
        {
            var ret = false;

            if (tool != null)
            {
                var args = tool.CreateActivationArgs();
                args.ToolMode = ToolMode.Edit;

                if (CanActivate(tool, args))
                {
                    AccessibleTool = tool;
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Gets the currently active comprehensive tool.
        /// </summary>
        public ComprehensiveTool ActiveComprehensiveTool => m_ToolStack.OfType<ComprehensiveTool>().FirstOrDefault();

        /// <summary>
        /// Returns a copy ordered from the top of the stack down, so callers cannot change the real
        /// stack.
        /// </summary>
        public ReadOnlyCollection<ToolBase> ToolStack { get => new List<ToolBase>(m_ToolStack).AsReadOnly(); }

        /// <summary>
        /// The event that will be invoked when the tool-collection is changed.
        /// </summary>
        public event EventHandler<ObservableCollectionEventArgs<ToolBase>> ToolsChanged
        {
            add { m_Tools.Changed += value; }
            remove { m_Tools.Changed -= value; }
        }

        /// <summary>
        /// The event that will be invoked when the tool-collection is changing.
        /// </summary>
        public event EventHandler<ObservableCollectionEventArgs<ToolBase>> ToolsChanging
        {
            add { m_Tools.Changing += value; }
            remove { m_Tools.Changing -= value; }
        }

        /// <summary>
        /// Adds a tool to the manager.
        /// Tools are assigned to all tool-collections present at this time.
        /// </summary>
        /// <param name="tool">The tool to add. May not be null.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="tool"/> is null.</exception>
        /// <seealso cref="Contains(ToolBase)"/>
        public void Add(ToolBase tool)
        {
            if (tool != null)
            {
                // Adding a tool that is already present does nothing and does not reassign
                // managers to its children.
                if (m_Tools.Contains(tool))
                {
                    return;
                }

                m_Tools.Add(tool);
                AssignToolManager(tool);
            }
            else
            {
                throw new ArgumentNullException("tool");
            }
        }
        /// <summary>
        /// Removes a tool from the manager.
        /// </summary>
        /// <param name="tool">The tool to remove. May not be null.</param>
        /// <returns>True if successful, false otherwise.</returns>
        public bool Remove(ToolBase tool)
        {
            // A tool that was not registered returns false and keeps its manager.
            var retVal = m_Tools.Remove(tool);
            if (retVal)
            {
                ClearToolManager(tool);
            }
            return retVal;
        }
        /// <summary>
        /// Indicates whether the collection contains the specified tool.
        /// </summary>
        /// <param name="tool">The tool to check for. May be null.</param>
        /// <returns>True if the tools is contained in the collection, false otherwise.</returns>
        public bool Contains(ToolBase tool)
        {
            if (tool == null)
                return false;
            else
                return m_Tools.Contains(tool);
        }

        public bool Contains(string toolId)
        {
            return m_Tools.Any(tool => tool.ToolID == toolId);
        }

        /// <summary>
        /// Retrieves a tool by ID.
        /// </summary>
        /// <param name="toolID">The ID of the tool.</param>
        /// <returns>The tool with the specified ID or null if no tool could be found.</returns>
        /// <seealso cref="ToolBase.ToolID"/>
        public ToolBase Get(string toolID)
        {
            return m_Tools.FirstOrDefault(tool => tool.ToolID == toolID);
        }

        public ToolBase Find(string typeID)
        {
            // Matches the full runtime type name exactly and case-sensitively, unlike Get, which
            // uses ToolID and therefore the short name for sub-tools.
            return m_Tools.FirstOrDefault(tool => string.Compare(tool.GetType().ToString(), typeID, StringComparison.Ordinal) == 0);
        }

        /// <summary>
        /// Remove all tools.
        /// </summary>
        public void Clear()
        {
            // Clears only the collection; the tools keep their Manager reference and the tool
            // stack is left as it is.
            m_Tools.Clear();
        }

        /// <summary>
        /// Determines if a specific tool can be activated.
        /// </summary>
        /// <param name="tool">The tool to activate. May not be null.</param>
        /// <param name="args">The argument to pass to the tool. May not be null.</param>
        /// <returns>True if the tool can be activated, false if it not possible.</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="tool"/> is null.</exception>
        /// <exception cref="ArgumentNullException">If <paramref name="args"/> is null.</exception>
        public bool CanActivate(ToolBase tool, ToolActivationArgs args)
        {
            if (tool == null)
            {
                throw new ArgumentNullException(nameof(tool));
            }
            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }

            var canActivateChild = true;
            var currentActiveComprehensiveTool = ActiveComprehensiveTool;
            if (currentActiveComprehensiveTool != null)
            {
                // Inside a comprehensive tool only its own children may be activated, and that
                // includes the comprehensive tool itself only if it is listed among them.
                canActivateChild = currentActiveComprehensiveTool.Tools.Contains(tool);
            }

            return canActivateChild && tool.CanActivate(args);
        }

        /// <summary>
        /// Activate a specific tool.
        /// </summary>
        /// <param name="tool">The tool to activate. May not be null.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="tool"/> is null.</exception>
        public void Activate(ToolBase tool)
        {
            if (tool == null)
            {
                throw new ArgumentNullException(nameof(tool));
            }

            Activate(tool, tool.CreateActivationArgs());
        }

        /// <summary>
        /// Activate a specific tool with specified arguments.
        /// </summary>
        /// <param name="tool">The tool to activate. May not be null.</param>
        /// <param name="args">The arguments to the tool. May not be null.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="tool"/> is null.</exception>
        /// <exception cref="ArgumentNullException">If <paramref name="args"/> is null.</exception>
        public void Activate(ToolBase tool, ToolActivationArgs args)
        {
            if (tool == null)
            {
                throw new ArgumentNullException(nameof(tool));
            }

            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }
            // Only Create and Edit are valid here; Inactive and any other mode are refused before
            // the stack is touched.
            if (args.ToolMode != ToolMode.Create && args.ToolMode != ToolMode.Edit)
            {
                throw new ArgumentException($"ToolMode {args.ToolMode} is not a valid value for an active tool", nameof(args));
            }

            var currentActiveTool = ActiveTool;
            var currentActiveComprehensive = ActiveComprehensiveTool;

            if (currentActiveTool == null)
            {
                // No active tool
                PushTool(tool, args);
            }
            else
            {
                if (currentActiveComprehensive == null)
                {
                    // Not within a comprehensive tool, just replace the tool.
                    CommitAndPopTool();
                    // Outside a comprehensive tool at most one tool is on the stack: the previous
                    // one is committed and popped before the new one is pushed.
                    PushTool(tool, args);
                }
                else
                {
                    if (currentActiveComprehensive.Tools.Contains(tool))
                    {
                        // The comprehensive tool itself stays on the stack, and only a sibling
                        // sub-tool above it is committed and replaced.
                        if (currentActiveTool != currentActiveComprehensive)
                        {
                            CommitAndPopTool();
                        }

                        PushTool(tool, args);
                    }
                    else
                    {
                        // The stack is left unchanged when this exception is thrown.
                        throw new ArgumentException("Tool is not a child of current comprehensive tool.", nameof(tool));
                    }
                }
            }
        }

        /// <summary>
        /// Confirms the currently active comprehensive tool.
        /// </summary>
        public void ConfirmActiveComprehensiveTool()
        {
            var currentActiveComprehensive = ActiveComprehensiveTool;
            if (currentActiveComprehensive != null && currentActiveComprehensive.InvokeCanConfirm())
            {
                var tool = ActiveTool;
                if (tool != currentActiveComprehensive)
                {
                    // An active sub-tool is committed first, so its work is included before the
                    // parent confirms.
                    CommitAndPopTool();
                }

                // The ref value starts as true and means "go ahead"; only if Confirm leaves it
                // true are Confirmed, the pop and the exited notification run, in that order.
                bool cancel = true;
                currentActiveComprehensive.InvokeConfirm(ref cancel);
                if (cancel)
                {
                    currentActiveComprehensive.Confirmed();
                    PopTool();
                    currentActiveComprehensive.OnConfirmedAndExited(EventArgs.Empty);
                }
            }
        }

        public async Task ConfirmActiveComprehensiveToolAsync()
        {
            var currentActiveComprehensive = ActiveComprehensiveTool;
            if (currentActiveComprehensive != null && currentActiveComprehensive.InvokeCanConfirm())
            {
                if (ActiveTool != currentActiveComprehensive)
                {
                    CommitAndPopTool();
                }

                bool cancel = true;
                // ConfirmAsync returning true means go ahead, as in the synchronous path. The
                // stack is not locked while awaiting, so other activations can interleave.
                cancel = await currentActiveComprehensive.InvokeConfirmAsync(); 
                if (cancel)
                {
                    currentActiveComprehensive.Confirmed();
                    PopTool();
                    currentActiveComprehensive.OnConfirmedAndExited(EventArgs.Empty);
                }
            }

        }

        /// <summary>
        /// Check if it is possible to confirm the currently active comprehensive tool.
        /// </summary>
        /// <returns>True if the tool can be confirmed, false otherwise.</returns>
        public bool CanConfirmActiveComprehensiveTool()
        {
            var currentActiveComprehensive = ActiveComprehensiveTool;
            return currentActiveComprehensive != null && currentActiveComprehensive.InvokeCanConfirm();
        }

        /// <summary>
        /// Attempts to cancel the currently active comprehensive tool including any active subtool.
        /// </summary>
        /// <returns>True if successfully canceled, false otherwise.</returns>
        /// <remarks>If no comprehensive tool is active, true is returned. Always check ActiveTool first.</remarks>
        public bool CancelActiveComprehensiveTool()
        {
            var currentActiveComprehensive = ActiveComprehensiveTool;
            if (currentActiveComprehensive == null)
            {
                // True here also covers an empty stack or a plain tool being active, which is why
                // callers must check ActiveTool first.
                return true;
            }

            if (!currentActiveComprehensive.InvokeQueryCancel())
            {
                return false;
            }

            if (ActiveTool != currentActiveComprehensive)
            {
                // The sub-tool is popped without committing, so its pending work is discarded;
                // then the comprehensive tool itself is popped.
                PopTool();
            }

            PopTool();
            currentActiveComprehensive.OnCancelledAndExited(EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Cancels the current tool only.
        /// </summary>
        /// <returns>True if successfully canceled, false otherwise.</returns>
        public bool CancelActiveTool()
        {
            // Assuming that a comprehensive tool takes care of canceling it's subtools internally.
            if (ActiveTool is ComprehensiveTool comprehensive && !comprehensive.InvokeQueryCancel())
            {
                return false;
            }

            // A sub-tool above a comprehensive tool is popped without asking its parent and
            // without committing; on an empty stack this does nothing and still returns true.
            PopTool();
            return true;
        }

        void Application.ICancelHandler.Cancel()
        {
            CancelActiveTool();
        }

        int Application.ICancelHandler.Priority => 10;

        bool Application.ICancelHandler.AnythingToCancel => ActiveTool != null;

        private static ILog m_Log = LogManager.GetLogger(typeof(ToolManager));

        private void PushTool(ToolBase tool, ToolActivationArgs args)
        {
            var cancel = false;
            tool.InvokeOnBeforeEnter(args, ref cancel);

            // A tool that refuses entry is neither pushed nor given args, so in Activate the
            // previous tool may already have been popped, leaving the stack one shorter.
            if (cancel)
            {
                return;
            }

            // The args must be set before Enter so that Mode and ReadOnly are valid inside the
            // tool's Enter override.
            tool.CurrentActivationArgs = args;
            m_ToolStack.Push(tool);
            m_Log.Debug($"Tool '{tool}' pushed");
            tool.InvokeEnter();
            NotifyActiveToolChanged();
        }

        private ToolBase PopTool()
        {
            ToolBase tool = null;
            if (m_ToolStack.Count > 0)
            {
                tool = m_ToolStack.Pop();
                tool.InvokeExit();
                // The args are cleared after Exit, so Exit overrides can still read them.
                tool.CurrentActivationArgs = null;
                m_Log.Debug($"Tool '{tool}' popped");
                NotifyActiveToolChanged();
            }
            return tool;
        }

        private void CommitAndPopTool()
        {
            // Peek throws on an empty stack; every caller calls this only when an active tool
            // exists.
            var commitable = m_ToolStack.Peek() as ICommitable;
            if (commitable != null && commitable.CanCommit())
            {
                commitable.Commit();
            }
            PopTool();
        }

        private void NotifyActiveToolChanged()
        {
            ActiveToolChanged?.Invoke(this, new EventArgs());
        }

        private void NotifyAccessibleToolChanged()
        {
            AccessibleToolChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Assign a tool manager instance to tool and all of its childs.
        /// </summary>
        /// <param name="tool">The ToolBase.</param>
        private void AssignToolManager(ToolBase tool)
        {
            // Assigns the manager recursively through the comprehensive tool's children present
            // now; sub-tools added later are not assigned here.
            tool.Manager = this;
            if (!(tool is ComprehensiveTool comprehensive))
            {
                return;
            }

            foreach (var childTool in comprehensive.Tools)
            {
                AssignToolManager(childTool);
            }
        }

        /// <summary>
        /// Clear the tool manager instance from the tool and all of it's childs.
        /// </summary>
        /// <param name="tool">The Tool base.</param>
        private void ClearToolManager(ToolBase tool)
        {
            // The manager is cleared only if it is this one, so a child shared with another
            // manager keeps that manager.
            if (ReferenceEquals(tool.Manager, this))
            {
                tool.Manager = null;
            }

            if (!(tool is ComprehensiveTool comprehensive))
            {
                return;
            }

            foreach (var childTool in comprehensive.Tools)
            {
                ClearToolManager(childTool);
            }
        }
    }
}
