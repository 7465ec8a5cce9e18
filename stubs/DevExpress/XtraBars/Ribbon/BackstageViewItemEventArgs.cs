// Stands in for DevExpress: the arguments of a backstage item being pressed.
using System;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewItemEventArgs : EventArgs
    {
        public BackstageViewItemEventArgs(BackstageViewItemBase item)
        {
            Item = item;
        }

        public BackstageViewItemBase Item { get; private set; }
    }

    public delegate void BackstageViewItemEventHandler(object sender, BackstageViewItemEventArgs e);
}
