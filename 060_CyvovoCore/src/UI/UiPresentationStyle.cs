namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Cascaded nests items; Flat keeps them at one level.
    /// </summary>
    public enum UiPresentationStyle
    {
        Flat,
        Cascaded
    }
}
