using System;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Event Args for a <cref>DrawingRuleItem</cref> changing
    /// </summary>
    public class DrawingRuleChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are stored as given, with no null check; the setters are private, so the
        /// arguments cannot be changed once the event is raised.
        /// </summary>
        public DrawingRuleChangedEventArgs(DrawingRuleItem item, string windowID)
        {
            this.DrawingRule = item;
            this.WindowID = windowID;
        }

        /// <summary>
        /// Drawing rule item that changed
        /// </summary>
        public DrawingRuleItem DrawingRule { get; private set; }
        /// <summary>
        /// The window ID the drawing rule is applicable to, i.e. "MainMapControl", etc.
        /// </summary>
        public string WindowID { get; private set; }
    }
}
