namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A toolbar of the main window; toolbars start hidden until the layout or the user shows them.
    /// </summary>
    public class UiToolbar : UiToolstrip
    {
        public UiToolbar(string text, string id)
            : base(text, id)
        {
        }
    }
}
