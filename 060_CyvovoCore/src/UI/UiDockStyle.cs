namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Floating has no counterpart among the dock values of the layout files.
    /// </summary>
    public enum UiDockStyle
    {
        None,
        Left,
        Right,
        Top,
        Bottom,
        Fill,
        Floating
    }
}
