// Stands in for DevExpress (DevExpress.XtraBars.Ribbon.RecentItemEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RecentItemEventArgs : EventArgs
    {
    }

    public delegate void RecentItemEventHandler(object sender, RecentItemEventArgs e);
}
