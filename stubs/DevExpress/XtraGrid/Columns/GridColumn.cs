// Stands in for DevExpress (DevExpress.XtraGrid.Columns.GridColumn): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
    }
}
