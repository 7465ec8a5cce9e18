namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Where a strip layout places its items across its layout direction; Stretch makes them fill it.
    /// </summary>
    public enum UiItemAlignment
    {
        Near,
        Center,
        Far,
        Stretch,
    }
}
