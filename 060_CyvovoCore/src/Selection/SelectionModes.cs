namespace Cyvovo.Core.Selection
{
    /// <summary>
    /// How the selection manager takes the objects the user picks.
    /// </summary>
    public enum SelectionModes
    {
        /// <summary>Picked objects make the current selection.</summary>
        Pick,

        /// <summary>A tool asks the user to pick objects that meet its condition (see <see cref="SelectManager.SelectItem"/>).</summary>
        ItemSelect
    }
}
