// Stands in for DevExpress (DevExpress.XtraBars.Localization.DockManagerStringId): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Localization
{
    public enum DockManagerStringId
    {
        None
    }
}
