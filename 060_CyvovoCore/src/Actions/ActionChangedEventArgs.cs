using System;

namespace Cyvovo.Core.Actions
{
    /// <summary>
    /// Tells the listeners of an action (or a UI item) which aspects of it have changed.
    /// </summary>
    public class ActionChangedEventArgs : EventArgs
    {
        public ActionChangedEventArgs(ActionChangeType changeType)
        {
            ChangeType = changeType;
        }

        /// <summary>
        /// The changed aspects; several flags may be set when changes were gathered between
        /// BeginUpdate and EndUpdate.
        /// </summary>
        public ActionChangeType ChangeType { get; }
    }
}
