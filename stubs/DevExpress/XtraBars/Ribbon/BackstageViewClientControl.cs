// Stands in for DevExpress (DevExpress.XtraBars.Ribbon.BackstageViewClientControl): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewClientControl : Panel
    {
    }
}
