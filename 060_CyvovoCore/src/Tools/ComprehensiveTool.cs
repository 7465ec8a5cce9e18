using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.Tools
{
    /// <summary>
    /// The ComprehensiveTool is a Tool that aggregates multiple other tools. This is sometimes needed for complex tools,
    /// which otherwise become unmaintainable if implemented as a single large state machine.
    /// </summary>
    public abstract class ComprehensiveTool : ToolBase
    {
        #region Private fields

        /// <summary>
        /// Created lazily; it wraps m_SubTools, so later Add and Remove show through it.
        /// </summary>
        private System.Collections.ObjectModel.ReadOnlyCollection<ToolBase> m_ReadOnlyTools;

        #endregion

        #region Abstract members

        /// <summary>
        /// This method must add all subtools to the provided collection.
        /// </summary>
        /// <param name="subTools">A collection where the child tools must be added</param>
        protected abstract void SetupSubTools(IList<ToolBase> subTools);

        #endregion

        #region Private Fields

        private readonly System.Collections.ObjectModel.Collection<ToolBase> m_SubTools = new System.Collections.ObjectModel.Collection<ToolBase>();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new instance of the ComprehensiveTool class.
        /// </summary>
        protected ComprehensiveTool() : this(false, null)
        {
        }

        /// <summary>
        /// Constructs a new instance of the ComprehensiveTool class.
        /// </summary>
        /// <param name="isSubTool">Whether the tool is a subtool.</param>
        /// <param name="options">Tool options.</param>
        protected ComprehensiveTool(bool isSubTool, ToolOptions options) : base(isSubTool, options)
        {
            // This virtual call runs from the base constructor, before the derived constructor
            // body, so SetupSubTools must not rely on fields the subclass sets in its own
            // constructor.
            SetupSubTools(m_SubTools);
        }

        #endregion

        /// <summary>
        /// Search a ToolBase of a given type
        /// </summary>
        /// <returns>The first tool of the given type, or null if none found.</returns>
        public ToolBase FindToolOfType(Type type)
        {
            ToolBase foundTool = null;
            foreach(var subTool in m_SubTools)
            {
                // Matches the exact type only; subclasses of the given type are not found.
                if (subTool.GetType() == type)
                {
                    foundTool = subTool;
                    break;
                }
            }
            return foundTool;
        }

        /// <summary>
        /// Gets all child tools.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<ToolBase> Tools
        {
            get
            {
                if (m_ReadOnlyTools == null)
                    m_ReadOnlyTools = new System.Collections.ObjectModel.ReadOnlyCollection<ToolBase>(m_SubTools);

                return m_ReadOnlyTools;
            }
        }

        /// <summary>
        /// Removes a sub tool from the composite tool.
        /// </summary>
        /// <param name="subTool">The subtool to remove.</param>
        /// <returns>True if the sub tool was removed.</returns>
        public bool RemoveSubTool(ToolBase subTool)
        {
            return m_SubTools.Remove(subTool);
        }

        /// <summary>
        /// Adds a sub tool to the composite tool.
        /// </summary>
        /// <param name="subTool">The subtool to add.</param>
        public void AddSubTool(ToolBase subTool)
        {
            // Manager is copied at the time of adding; subtools added in SetupSubTools get Manager
            // as it is during construction.
            subTool.Manager = Manager;
            m_SubTools.Add(subTool);
        }

        #region Public events

        /// <summary>
        /// Event is raised when the tool is confirmed and deactivated.
        /// </summary>
        public event EventHandler ConfirmedAndExited;

        /// <summary>
        /// Event is raised when the tool is cancelled and deactivated.
        /// </summary>
        public event EventHandler CancelledAndExited;

        #endregion

        #region Protected and Public Functions

        /// <summary>
        /// This method is invoked when the tool is confirmed.
        /// </summary>
        protected virtual void Confirm()
        {
            //Nothing to do here by default. Via events, other components (e.g., UIs) can still listen to confirmation.
        }

        /// <summary>
        /// This method is invoked when the tool is confirmed, and checks if user wants to confirm or not
        /// </summary>
        /// <remarks>User confirmation MUST be done here</remarks>
        protected virtual async Task<bool> ConfirmAsync()
        {
            //Nothing to do here by default. Via events, other components (e.g., UIs) can still listen to confirmation.
            return true;
        }

        /// <summary>
        /// This method is invoked when the tool is confirmed, and checks if user wants to confirm or not
        /// </summary>
        /// <remarks>User confirmation MUST be done here</remarks>
        protected virtual void Confirm(ref bool doConfirm)
        {
            // doConfirm is not changed here; an override has to set it false to stop confirmation.
            Confirm();
        }


        /// <summary>
        /// This method does exactly the same as Confirm(), but is sematically different: Confirm() can cancel the actual confirmation, while this method shouldn't.
        /// </summary>
        protected internal virtual void Confirmed()
        {
            //Same as Confirm(), but the tool gets deactivated anyway so it shouldn't and cannot cancel confirmation!
        }

        /// <summary>
        /// Raises the <see cref="ConfirmedAndExited"/> event.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected internal virtual void OnConfirmedAndExited(EventArgs e)
        {
            ConfirmedAndExited?.Invoke(this, e);
        }

        /// <summary>
        /// Raises the <see cref="CancelledAndExited"/> event.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected internal virtual void OnCancelledAndExited(EventArgs e)
        {
            CancelledAndExited?.Invoke(this, e);
        }

        /// <summary>
        /// This method is invoked to ask the tool whether it is currently possible to call the ConfirmNow() method.
        /// It's the tool's current state that determines if the model changes can be confirmed or not. 
        /// </summary>
        /// <returns>True if it's possible to call the ConfirmNow() method.</returns>
        protected virtual bool CanConfirm()
        {
            // By default a read-only tool can never confirm.
            return !ReadOnly;
        }

        /// <summary>
        /// Invoked when props want to cancel the tool (e.g. ESC was pressed). 
        /// Can stop cancel.
        /// </summary>
        /// <returns>True if the tool should be cancelled.</returns>
        protected virtual bool QueryCancel()
        {
            return true;
        }

        /// <summary>
        /// Lets the ToolManager confirm and cancel a tool, whose Confirm, ConfirmAsync, CanConfirm and QueryCancel are protected.
        /// </summary>
        internal void InvokeConfirm(ref bool doConfirm) => Confirm(ref doConfirm);

        internal Task<bool> InvokeConfirmAsync() => ConfirmAsync();

        internal bool InvokeCanConfirm() => CanConfirm();

        internal bool InvokeQueryCancel() => QueryCancel();

        #endregion

        #region Tool methods

        /// <summary>
        /// When a tool is entered (activated), all subtools are notified that their parent tool is activating.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();
            // Base activation runs first, then every subtool is told, in list order.
            foreach (var subTool in m_SubTools)
                subTool.ParentToolActivating();
        }

        /// <summary>
        /// When a tool is exited, we must make sure that all subtools are deactivated.
        /// </summary>
        protected override void Exit()
        {
            Exit(true);
        }

        /// <summary>
        /// When a tool is exited, we must make sure that all subtools are deactivated.
        /// </summary>
        /// <param name="resetOptions"> Reset all options?</param>
        protected internal void Exit(bool resetOptions)
        {
            // With resetOptions false, subtools are neither notified nor reset; only the base exit
            // runs.
            if (resetOptions)
            {
                foreach (var subTool in m_SubTools)
                {
                    subTool.ParentToolDeactivating();
                    var options = subTool.Options;
                    // Options can be null, for instance for tools constructed without options.
                    options?.Reset();
                }
            }

            base.Exit();
        }
        #endregion
    }
}
