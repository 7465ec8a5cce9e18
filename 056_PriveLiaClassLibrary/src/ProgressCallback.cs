using System;

namespace PriveLiaClassLibrary
{
    /// <summary>
    /// What a progress worker tells about the step it is on; the progress form shows each new
    /// message as it comes.
    /// </summary>
    public class ProgressCallback
    {
        private string m_Message = string.Empty;

        /// <summary>
        /// Raised on the worker's thread each time the message is set.
        /// </summary>
        public event EventHandler MessageChanged;

        /// <summary>
        /// The step the worker is on.
        /// </summary>
        public string Message
        {
            get { return m_Message; }
            set
            {
                m_Message = value ?? string.Empty;
                EventHandler handler = MessageChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }
    }
}
