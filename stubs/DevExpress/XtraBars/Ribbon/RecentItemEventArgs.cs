// Stands in for DevExpress: the arguments of a recent item being clicked.
using System;

namespace DevExpress.XtraBars.Ribbon
{
    public class RecentItemEventArgs : EventArgs
    {
        public RecentItemEventArgs(RecentItemBase item)
        {
            Item = item;
        }

        public RecentItemBase Item { get; private set; }
    }

    public delegate void RecentItemEventHandler(object sender, RecentItemEventArgs e);
}
