// Stands in for DevExpress: the editor settings a control keeps.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        /// <summary>The item of a name, or null.</summary>
        public RepositoryItem this[string name]
        {
            get
            {
                foreach (var item in this)
                    if (item.Name == name) return item;
                return null;
            }
        }

        public void AddRange(IEnumerable<RepositoryItem> items)
        {
            foreach (var item in items) Add(item);
        }
    }
}
