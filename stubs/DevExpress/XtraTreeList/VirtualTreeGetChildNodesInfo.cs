// Stands in for DevExpress (DevExpress.XtraTreeList.VirtualTreeGetChildNodesInfo): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList
{
    public class VirtualTreeGetChildNodesInfo
    {
    }
}
