// Stands in for DevExpress: a row of a vertical grid: one property of the object shown, with the rows of its parts.
using System.Collections.Generic;

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class BaseRow
    {
        public BaseRow()
        {
            Properties = new RowProperties();
            ChildRows = new List<BaseRow>();
        }

        public string Name { get; set; }

        public RowProperties Properties { get; private set; }

        public List<BaseRow> ChildRows { get; private set; }

        public bool HasChildren
        {
            get { return ChildRows.Count > 0; }
        }

        public bool Visible { get; set; } = true;

        public bool Expanded { get; set; }
    }
}
