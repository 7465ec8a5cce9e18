// Stands in for DevExpress: the column view options view.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnViewOptionsView
    {
        public bool ShowIndicator { get; set; } = true;

        public bool ShowColumnHeaders { get; set; } = true;

        public bool ShowGroupPanel { get; set; } = true;

        public bool ShowBands { get; set; } = true;

        public bool ColumnAutoWidth { get; set; } = true;

        public bool AllowCellMerge { get; set; }

        public DefaultBoolean ShowVerticalLines { get; set; }

        public DefaultBoolean ShowHorizontalLines { get; set; }

        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }

        public DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode GroupFooterShowMode { get; set; }
    }
}
