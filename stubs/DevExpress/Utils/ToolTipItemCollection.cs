// Stands in for DevExpress: the items of a SuperToolTip.
using System.Collections.ObjectModel;

namespace DevExpress.Utils
{
    public class ToolTipItemCollection : Collection<BaseToolTipItem>
    {
        /// <summary>Adds a title item.</summary>
        public ToolTipTitleItem AddTitle(string text)
        {
            var item = new ToolTipTitleItem { Text = text };
            Add(item);
            return item;
        }

        /// <summary>Adds a plain text item.</summary>
        public ToolTipItem Add(string text)
        {
            var item = new ToolTipItem { Text = text };
            Add(item);
            return item;
        }
    }
}
