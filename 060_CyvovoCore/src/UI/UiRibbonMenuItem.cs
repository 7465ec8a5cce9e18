namespace Cyvovo.Core.UI
{
    /// <summary>
    /// An item of a ribbon menu or of the application menu; it may hold sub items.
    /// </summary>
    public class UiRibbonMenuItem : UiRibbonChunkItem
    {
        public UiRibbonMenuItem(string text, string id)
            : base(text, id)
        {
            PreferredIconSize = Actions.IconSize.Px16;
        }
    }
}
