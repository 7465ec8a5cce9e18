namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A drop-down menu in a ribbon chunk; its items are its chunk items.
    /// </summary>
    public class UiRibbonMenu : UiRibbonChunkItem
    {
        public UiRibbonMenu(string id)
            : base(string.Empty, id)
        {
        }
    }
}
