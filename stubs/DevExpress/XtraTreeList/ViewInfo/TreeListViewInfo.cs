// Stands in for DevExpress: the layout figures of a tree list.
namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListViewInfo
    {
        public TreeListViewInfo(TreeList treeList)
        {
            TreeList = treeList;
        }

        public TreeList TreeList { get; private set; }

        public int RowHeight
        {
            get { return TreeList.Font.Height + 4; }
        }
    }
}
