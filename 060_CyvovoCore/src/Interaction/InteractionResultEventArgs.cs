using System;

namespace Cyvovo.Core.Interaction
{
    /// <summary>
    /// Carries the result a state machine produced when it finished an interaction.
    /// </summary>
    public class InteractionResultEventArgs : EventArgs
    {
        /// <summary>Gets or sets the interaction result.</summary>
        public InteractionResult InteractionResult { get; set; }
    }
}
