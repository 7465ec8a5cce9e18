// Stands in for DevExpress: the handlers of a tree list's virtual-mode questions.
namespace DevExpress.XtraTreeList
{
    public delegate void VirtualTreeGetChildNodesEventHandler(object sender, VirtualTreeGetChildNodesInfo e);

    public delegate void VirtualTreeGetCellValueEventHandler(object sender, VirtualTreeGetCellValueInfo e);
}
