// Stands in for Divelements SandRibbon: the data of a widget's activation.
using System;

namespace Divelements.SandRibbon
{
    /// <summary>How a widget was activated: by the mouse or the keyboard.</summary>
    public class ActivateEventArgs : EventArgs
    {
        public ActivateEventArgs(bool byKeyboard)
        {
            ByKeyboard = byKeyboard;
        }

        public bool ByKeyboard { get; }
    }
}
