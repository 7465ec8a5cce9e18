// Stands in for DevExpress (DevExpress.XtraGrid.Registrator.InfoCollection): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Registrator
{
    public class InfoCollection
    {
    }
}
