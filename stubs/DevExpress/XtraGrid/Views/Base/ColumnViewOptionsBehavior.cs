// Stands in for DevExpress: the column view options behavior.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;

        public bool ReadOnly { get; set; }

        public EditorShowMode EditorShowMode { get; set; }

        public bool AutoPopulateColumns { get; set; } = true;
    }
}
