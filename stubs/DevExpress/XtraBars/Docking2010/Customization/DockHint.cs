// Stands in for DevExpress (DevExpress.XtraBars.Docking2010.Customization.DockHint): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking2010.Customization
{
    public enum DockHint
    {
        None
    }
}
