namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Direction in which a group places its items.
    /// </summary>
    public enum UiLayoutDirection
    {
        Horizontal,
        Vertical,

        // Files of other versions name some values by other names: those stand for the same value.
        Horisontal = Horizontal,
        Down = Vertical,
        TopToBottom = Vertical,
        LeftToRight = Horizontal,
        HorizontalTopToBottom = Horizontal,
        VerticalLeftToRight = Vertical,
    }
}
