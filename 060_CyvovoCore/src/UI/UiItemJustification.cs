namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Stretch fills the available space instead of aligning the item.
    /// </summary>
    public enum UiItemJustification
    {
        Near,
        Far,
        Center,
        Stretch,
        /// <summary>No justification of its own.</summary>
        None
    }
}
