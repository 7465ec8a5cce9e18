// Stands in for DevExpress: the column view's find panel options (the stand-in grid shows no find panel).
namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnViewOptionsFind
    {
        public bool ShowFindButton { get; set; } = true;
    }
}
