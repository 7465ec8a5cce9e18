// Stands in for DevExpress (DevExpress.XtraTreeList.Columns.TreeListColumn): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : Component
    {
    }
}
