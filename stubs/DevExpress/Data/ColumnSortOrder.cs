// Stands in for DevExpress (DevExpress.Data.ColumnSortOrder): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        None, Ascending, Descending
    }
}
