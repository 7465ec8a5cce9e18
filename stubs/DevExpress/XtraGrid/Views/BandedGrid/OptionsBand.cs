// Stands in for DevExpress: part of GridBand.
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class OptionsBand
    {
        public bool AllowMove { get; set; } = true;

        public bool AllowHotTrack { get; set; } = true;

        public bool ShowInCustomizationForm { get; set; } = true;

        public bool AllowSize { get; set; } = true;
    }
}
