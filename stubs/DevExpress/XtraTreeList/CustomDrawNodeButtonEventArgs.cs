// Stands in for DevExpress (DevExpress.XtraTreeList.CustomDrawNodeButtonEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeButtonEventArgs : EventArgs
    {
    }

    public delegate void CustomDrawNodeButtonEventHandler(object sender, CustomDrawNodeButtonEventArgs e);
}
