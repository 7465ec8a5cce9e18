// Stands in for DevExpress (DevExpress.XtraLayout.LayoutControlGroup): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
    public class LayoutControlGroup : Component
    {
    }
}
