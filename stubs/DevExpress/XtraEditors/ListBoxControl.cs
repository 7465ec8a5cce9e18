// Stands in for DevExpress: a list box.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class ListBoxControl : ListBox
    {
        /// <summary>The item at an index, or null.</summary>
        public object GetItem(int index)
        {
            return index >= 0 && index < base.Items.Count ? base.Items[index] : null;
        }
    }
}
