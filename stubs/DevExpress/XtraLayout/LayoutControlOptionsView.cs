// Stands in for DevExpress: part of LayoutControl.
// one under the other.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
    public class LayoutControlOptionsView
    {
        public bool DrawItemBorders { get; set; } = true;
    }
}
