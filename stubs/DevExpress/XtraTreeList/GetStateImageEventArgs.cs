// Stands in for DevExpress (DevExpress.XtraTreeList.GetStateImageEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList
{
    public class GetStateImageEventArgs : EventArgs
    {
    }

    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
}
