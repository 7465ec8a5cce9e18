// Stands in for DevExpress (DevExpress.Data.UnboundColumnType): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public enum UnboundColumnType
    {
        Bound, Integer, Decimal, DateTime, String, Boolean, Object
    }
}
