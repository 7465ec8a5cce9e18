// Stands in for DevExpress: the tree list options filter.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsFilter
    {
        public DefaultBoolean AllowAutoFilterConditionChange { get; set; }

        public bool ExpandNodesOnFiltering { get; set; }

        public FilterMode FilterMode { get; set; }
    }
}
