/*
 * Holds one column's name, header text and two visibility flags, all set by the constructor and
 * writable afterwards; it has no behaviour of its own.
 */
namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public class CfeColumnViewModel
    {
        public CfeColumnViewModel(string columnName, string columnHeader, bool canHide, bool isVisible)
        {
            ColumnName = columnName;
            ColumnHeader = columnHeader;
            CanHide = canHide;
            IsVisible = isVisible;
        }

        public string ColumnName { get; set; }
        public string ColumnHeader { get; set; }
        public bool CanHide { get; set; }
        public bool IsVisible { get; set; }
    }
}
