namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A group of ribbon items of which one is checked at a time.
    /// </summary>
    public class UiRibbonRadioButtonGroup : UiRibbonChunkItem
    {
        public UiRibbonRadioButtonGroup(string id)
            : base(string.Empty, id)
        {
        }
    }
}
