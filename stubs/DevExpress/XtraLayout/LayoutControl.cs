// Stands in for DevExpress (DevExpress.XtraLayout.LayoutControl): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
    public class LayoutControl : Control
    {
    }
}
