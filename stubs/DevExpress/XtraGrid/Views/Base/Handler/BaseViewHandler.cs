// Stands in for DevExpress (DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base.Handler
{
    public class BaseViewHandler
    {
    }
}
