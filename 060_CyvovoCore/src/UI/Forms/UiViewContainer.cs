namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// A place of the main window that holds views (a dock side or floating).
    /// </summary>
    public class UiViewContainer : UiLayoutContainerBase
    {
    }
}
