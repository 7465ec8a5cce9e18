// Stands in for DevExpress (DevExpress.XtraTab.XtraTabPage): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : Panel
    {
    }
}
