// Stands in for Divelements SandGrid: a column that shows images.
using System.Drawing;

namespace Divelements.SandGrid.Specialized
{
    /// <summary>A column whose cells show an image; an image value is drawn, not written as text.</summary>
    public class GridImageColumn : GridColumn
    {
        public GridImageColumn()
        {
        }

        public GridImageColumn(string headerText, int width)
            : base(headerText, width)
        {
        }

        protected internal override string FormatValue(object value, string nullRepresentation)
        {
            return value is Image ? string.Empty : base.FormatValue(value, nullRepresentation);
        }
    }
}
