using System;

namespace Cyvovo.Core.Tools
{
    /// <summary>
    /// Event Arguments for ToolModusTracker class.
    /// </summary>
    public class ToolModusTrackerEventArgs : EventArgs
    {
        private string m_Message = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolModusTrackerEventArgs"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ToolModusTrackerEventArgs(string message)
        {
            m_Message = message;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Message
        {
            get
            {
                return m_Message;
            }
        }
    }
}
