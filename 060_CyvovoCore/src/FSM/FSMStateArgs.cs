namespace Cyvovo.Core.FSM
{
    /// <summary>
    /// The strongly typed object handed to a state machine with each event it consumes. Views and
    /// tools derive from it to pass what they know about the event (mouse position, picked
    /// objects, ...).
    /// </summary>
    public class FSMStateArgs
    {
        /// <summary>
        /// Gets or sets the object that raised the event, usually the view or control the user
        /// works in. The state machine's environment memento remembers and restores it.
        /// </summary>
        public object Source { get; set; }
    }
}
