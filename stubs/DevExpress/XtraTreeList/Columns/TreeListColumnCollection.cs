// Stands in for DevExpress (DevExpress.XtraTreeList.Columns.TreeListColumnCollection): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumnCollection
    {
    }
}
