namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// How many items a searchable selection of feature catalogue items (<see cref="SearchableDropDownControl"/>) takes.
    /// </summary>
    public enum QuadriSelectionType
    {
        /// <summary>
        /// Exactly one item must be chosen.
        /// </summary>
        SingleItemRequired = 0
    }
}
