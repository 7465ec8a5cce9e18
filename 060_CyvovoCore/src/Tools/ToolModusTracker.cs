using System;
using System.Collections.ObjectModel;

namespace Cyvovo.Core.Tools
{
    /// <summary>
    /// The ToolModusTracker provides an easy way to track what tool(s) are activated. This way a general UI function such
    /// as showing the currently active tool becomes much easier to implement.
    ///
    /// The tracker is hooked to tool manager's event that indicates the active tool has changed. Then a wrapping event is
    /// raised that can be listened to throughout the Core.
    /// </summary>
    public class ToolModusTracker
    {
        private ToolManager m_Manager;

        /// <summary>
        /// Constructs a new instance of the ToolModusTracker class.
        /// </summary>
        /// <param name="manager">The manager to track.</param>
        public ToolModusTracker(ToolManager manager)
        {
            m_Manager = manager;
            m_Manager.ActiveToolChanged += ManagerOnActiveToolChanged;
        }

        /// <summary>
        /// Handles the Manager's event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The event arguments.</param>
        private void ManagerOnActiveToolChanged(object sender, EventArgs eventArgs)
        {
            string modus = string.Empty;

            // The first tool in the stack is prepended first, so later tools appear to its left;
            // each name is followed by " > ".
            ReadOnlyCollection<ToolBase> modusStack = m_Manager.ToolStack;
            foreach (var tool in modusStack)
            {
                string modusText = tool.ModusText;
                modus = string.Format("{0} > ", modusText) + modus;
            }

            if (string.IsNullOrEmpty(modus))
                modus = "Ready";

            OnModusTextChanged(new ToolModusTrackerEventArgs(modus));
        }

        /// <summary>
        /// Occurs when modus text should be changed.
        /// </summary>
        public event EventHandler<ToolModusTrackerEventArgs> ModusTextChanged;

        /// <summary>
        /// Raises the <see cref="ModusTextChanged"/> event. 
        /// </summary>
        /// <param name="e">The <see cref="Cyvovo.Core.Tools.ToolModusTrackerEventArgs"/> instance containing the event data.</param>
        protected virtual void OnModusTextChanged(ToolModusTrackerEventArgs e)
        {
            // Copying the delegate first means a handler that unsubscribes between the check and
            // the call cannot cause a null call.
            var copied = ModusTextChanged;
            copied?.Invoke(this, e);
        }
    }
}
