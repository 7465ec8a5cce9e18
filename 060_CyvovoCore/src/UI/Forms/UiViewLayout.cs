using System.Collections.Generic;

namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// Views shown together as tabs of one place of the layout.
    /// </summary>
    public class UiViewLayout : UiLayoutBase
    {
        public List<UiViewBase> Views { get; } = new List<UiViewBase>();
    }
}
