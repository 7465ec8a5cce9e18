// Stands in for DevExpress: asks for the value of a node object's cell (virtual mode).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList
{
    public class VirtualTreeGetCellValueInfo : EventArgs
    {
        public VirtualTreeGetCellValueInfo(object node, TreeListColumn column)
        {
            Node = node;
            Column = column;
        }

        public object Node { get; private set; }

        public TreeListColumn Column { get; private set; }

        public object CellData { get; set; }
    }
}
