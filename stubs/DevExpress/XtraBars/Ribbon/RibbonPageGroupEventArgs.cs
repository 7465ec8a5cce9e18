// Stands in for DevExpress: part of RibbonPageGroup.
using System;
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroupEventArgs : EventArgs
    {
        public RibbonPageGroupEventArgs(RibbonPageGroup group)
        {
            PageGroup = group;
        }

        public RibbonPageGroup PageGroup { get; private set; }
    }

    public delegate void RibbonPageGroupEventHandler(object sender, RibbonPageGroupEventArgs e);
}
