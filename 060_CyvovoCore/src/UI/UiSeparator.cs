using System;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A line between the items of a menu or toolbar.
    /// </summary>
    public class UiSeparator : UiToolstripItem
    {
        public UiSeparator()
            : base(string.Empty, Guid.NewGuid().ToString())
        {
        }
    }
}
