/*
 * Plain text column relying entirely on AbstractColumn's reflection-based read and write, with no
 * conversion or extra styling.
 */
using Syncfusion.Windows.Forms.Grid;

namespace PriveLiaClassLibrary.RockSupport {
    class StringColumn : AbstractColumn {
        public StringColumn(string title, string propertyName) : this(title, propertyName, null) { }

        public StringColumn(string title, string propertyName, AbstractColumn processCodeColumn) : base(title, propertyName, processCodeColumn) { }
    }
}
