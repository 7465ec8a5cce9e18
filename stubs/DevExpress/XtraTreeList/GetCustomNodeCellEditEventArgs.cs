// Stands in for DevExpress (DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList
{
    public class GetCustomNodeCellEditEventArgs : NodeEventArgs
    {
    }

    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);
}
