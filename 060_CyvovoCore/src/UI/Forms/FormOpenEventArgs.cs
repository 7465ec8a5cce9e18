using System;

namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// Tells where a window that is being opened goes: beside the window named, or, when none is,
    /// as a new window of its own.
    /// </summary>
    public class FormOpenEventArgs : EventArgs
    {
        /// <summary>Gets or sets the window the new window goes beside; null for none.</summary>
        public UiWindowBase BesideWindow { get; set; }
    }
}
