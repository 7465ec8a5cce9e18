// Stands in for DevExpress (DevExpress.Utils.HorzAlignment): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment
    {
        Default, Near, Center, Far
    }
}
