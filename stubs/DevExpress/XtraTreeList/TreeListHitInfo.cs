// Stands in for DevExpress: what lies at a point of a tree list.
using System.Drawing;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; internal set; }

        public TreeListNode Node { get; internal set; }

        public TreeListColumn Column { get; internal set; }

        public Point MousePoint { get; internal set; }

        public bool InRow
        {
            get { return Node != null; }
        }
    }
}
