// Stands in for DevExpress (DevExpress.XtraVerticalGrid.PropertyDescriptionControl): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    public class PropertyDescriptionControl : Control
    {
    }
}
