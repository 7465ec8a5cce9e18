using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// Parts of the layout side by side (vertical split) or one above the other (horizontal).
    /// </summary>
    public class UiSplitLayout : UiLayoutBase
    {
        public Orientation SplitStyle { get; set; } = Orientation.Horizontal;

        public List<UiLayoutBase> Layouts { get; } = new List<UiLayoutBase>();
    }
}
