namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Cascaded nests items; Flat keeps them at one level.
    /// </summary>
    public enum UiPresentationStyle
    {
        Flat,
        Cascaded,

        // Files of other versions name some values by other names: those stand for the same value.
        Inline = Flat,
    }
}
