// Stands in for DevExpress (DevExpress.XtraGrid.Dragging.BandedColumnPositionInfo): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Dragging
{
    public class BandedColumnPositionInfo : ColumnPositionInfo
    {
    }
}
