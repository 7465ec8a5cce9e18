// Stands in for DevExpress: the caption and field of a vertical grid row.
namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        public string Caption { get; set; }

        public string FieldName { get; set; }

        public bool ReadOnly { get; set; }

        public object Value { get; internal set; }
    }
}
