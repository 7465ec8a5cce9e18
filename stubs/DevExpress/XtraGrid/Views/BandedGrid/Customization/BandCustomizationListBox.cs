// Stands in for DevExpress (DevExpress.XtraGrid.Views.BandedGrid.Customization.BandCustomizationListBox): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.Customization;

namespace DevExpress.XtraGrid.Views.BandedGrid.Customization
{
    public class BandCustomizationListBox : ColumnCustomizationListBox
    {
    }
}
