namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A button of a toolbar.
    /// </summary>
    public class UiToolbarItem : UiToolstripItem
    {
        public UiToolbarItem(string text, string id)
            : base(text, id)
        {
        }
    }
}
