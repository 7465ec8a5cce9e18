namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A popup opened from a ribbon button; its content is its chunk items.
    /// </summary>
    public class UiRibbonPopup : UiRibbonChunkItem
    {
        public UiRibbonPopup(string id)
            : base(string.Empty, id)
        {
        }
    }
}
