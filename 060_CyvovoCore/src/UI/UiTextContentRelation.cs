namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Place of an item's text next to its content.
    /// </summary>
    public enum UiTextContentRelation
    {
        Beside,
        Underneath
    }
}
