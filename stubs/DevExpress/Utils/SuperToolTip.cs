// Stands in for DevExpress: a rich tooltip made of title and text items.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Utils
{
    /// <summary>A tooltip of several items; its text is the items' texts, one a line.</summary>
    public class SuperToolTip
    {
        public SuperToolTip()
        {
            Items = new ToolTipItemCollection();
        }

        public ToolTipItemCollection Items { get; private set; }

        /// <summary>The text shown: every item's text, one a line.</summary>
        public override string ToString()
        {
            return string.Join("\n", Items.Select(i => i.Text).Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
