using System;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Tells the listeners of a set of objects that it changed.
    /// </summary>
    public class ChangedEventArgs : EventArgs
    {
    }
}
