// Stands in for DevExpress (DevExpress.XtraEditors.Controls.ButtonImageSet): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public class ButtonImageSet
    {
    }
}
