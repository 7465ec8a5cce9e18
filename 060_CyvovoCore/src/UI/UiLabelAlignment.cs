namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Near and Far rather than left and right, so the meaning follows layout direction.
    /// </summary>
    public enum UiLabelAlignment
    {
        Near,
        Far
    }
}
