// Stands in for DevExpress: asks for the image of a node.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList
{
    public class GetSelectImageEventArgs : GetStateImageEventArgs
    {
        public GetSelectImageEventArgs(TreeListNode node, int nodeImageIndex) : base(node, nodeImageIndex)
        {
        }
    }

    public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);
}
