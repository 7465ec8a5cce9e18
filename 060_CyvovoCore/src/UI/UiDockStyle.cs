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
        Floating,

        // Files of other versions name some values by other names: those stand for the same value.
        Undefined = None,
    }
}
