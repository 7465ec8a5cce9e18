// Stands in for DevExpress: part of RepositoryItemImageComboBox.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class ImageComboBoxItemCollection : Collection<ImageComboBoxItem>
    {
        public void AddRange(IEnumerable<ImageComboBoxItem> items)
        {
            foreach (var item in items) Add(item);
        }
    }
}
