namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Direction in which a group places its items.
    /// </summary>
    public enum UiLayoutDirection
    {
        Horizontal,
        Vertical
    }
}
