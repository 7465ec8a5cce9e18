// Stands in for DevExpress: the choices of a checked combo.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public class CheckedListBoxItemCollection : Collection<CheckedListBoxItem>
    {
        /// <summary>
        /// The enabled argument is ignored in this stub; DevExpress gives the new item that Enabled
        /// setting.
        /// </summary>
        public CheckedListBoxItem Add(object value, string description, CheckState checkState, bool enabled)
        {
            var item = new CheckedListBoxItem(value, description, checkState);
            Add(item);
            return item;
        }

        public CheckedListBoxItem Add(object value, string description)
        {
            var item = new CheckedListBoxItem(value, description);
            Add(item);
            return item;
        }

        public CheckedListBoxItem Add(object value, bool isChecked)
        {
            var item = new CheckedListBoxItem(value, isChecked);
            Add(item);
            return item;
        }

        public void AddRange(IEnumerable<CheckedListBoxItem> items)
        {
            foreach (var i in items) Add(i);
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }
}
