// Stands in for DevExpress (DevExpress.XtraBars.Docking.DockManager): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public class DockManager : Component
    {
    }
}
