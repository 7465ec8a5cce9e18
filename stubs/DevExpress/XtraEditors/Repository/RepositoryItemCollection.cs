// Stands in for DevExpress: the editor settings a control keeps.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(IEnumerable<RepositoryItem> items)
        {
            foreach (var item in items) Add(item);
        }
    }
}
