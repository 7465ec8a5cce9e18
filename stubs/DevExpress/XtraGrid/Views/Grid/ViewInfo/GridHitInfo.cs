// Stands in for DevExpress (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
    }
}
