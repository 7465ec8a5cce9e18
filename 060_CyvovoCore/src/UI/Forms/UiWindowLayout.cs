using System.Collections.Generic;

namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// Windows shown together as tabs of one place of the client area.
    /// </summary>
    public class UiWindowLayout : UiLayoutBase
    {
        public List<UiWindowBase> Windows { get; } = new List<UiWindowBase>();
    }
}
