namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// The client area of the main window, which holds the windows.
    /// </summary>
    public class UiWindowContainer : UiLayoutContainerBase
    {
        public UiWindowContainer()
        {
            DockStyle = UiDockStyle.Fill;
        }
    }
}
