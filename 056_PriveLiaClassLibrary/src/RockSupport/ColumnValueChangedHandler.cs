namespace PriveLiaClassLibrary.RockSupport {
    /// <summary>
    /// A cell of a rock support grid column was edited: the row, its entry, and the value before and after.
    /// </summary>
    public delegate void ColumnValueChangedHandler(AbstractColumn sender, int row, GridEntry entry, object prevValue, object newValue);
}
