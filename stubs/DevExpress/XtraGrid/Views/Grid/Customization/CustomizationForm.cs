// Stands in for DevExpress (DevExpress.XtraGrid.Views.Grid.Customization.CustomizationForm): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Grid.Customization
{
    public class CustomizationForm : Form
    {
    }
}
