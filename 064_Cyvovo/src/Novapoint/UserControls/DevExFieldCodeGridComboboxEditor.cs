using DevExpress.XtraEditors.Repository;

namespace Cyvovo.Novapoint.UserControls
{
    /// <summary>
    /// The editor of the code column: picks a field code value (or the separator) by its text.
    /// One editor serves all rows; the grid sets the row it edits.
    /// </summary>
    public class DevExFieldCodeGridComboboxEditor : RepositoryItemLookUpEdit
    {
        internal DevExFieldCodeGrid Grid { get; set; }

        public DevExFieldCodeGridRow GridRow { get; set; }

        public int GridRowIndex { get; set; }
    }
}
