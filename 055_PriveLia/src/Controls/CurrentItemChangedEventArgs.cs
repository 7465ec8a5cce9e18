using System;
using PriveLia.Source;

namespace PriveLia.Controls
{
    /// <summary>
    /// The item now current in the reference line presenter; null when none is.
    /// </summary>
    public class CurrentItemChangedEventArgs : EventArgs
    {
        public CurrentItemChangedEventArgs(IOItem item)
        {
            Item = item;
        }

        public IOItem Item { get; private set; }
    }
}
