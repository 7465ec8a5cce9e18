using System;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// Tells that the backstage of the ribbon is being shown.
    /// </summary>
    public class BackstageShowingEventArgs : EventArgs
    {
    }
}
