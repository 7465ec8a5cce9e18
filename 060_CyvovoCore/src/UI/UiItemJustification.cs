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
        None,

        // Files of other versions name some values by other names: those stand for the same value.
        Left = Near,
        Start = Near,
        Right = Far,
        Auto = None,
        Begin = Near,
        Default = Near,
        JustifyLeft = Near,
        JustifyTop = Near,
        End = Far,
        CenterAlign = Center,
        Inner = Center,
    }
}
