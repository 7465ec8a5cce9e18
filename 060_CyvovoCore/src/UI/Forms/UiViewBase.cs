namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// A view: a panel docked at a side of the main window (or floating), one of each kind.
    /// </summary>
    public class UiViewBase : UiFormBase
    {
        public UiViewBase()
        {
            TopLevel = false;
        }

        public UiViewBase(string text)
            : this()
        {
            Text = text;
        }

        public UiViewBase(string text, string id)
            : this(text)
        {
            ID = id;
        }

        /// <summary>
        /// Whether the layout puts the view on the screen.
        /// </summary>
        public bool OnScreen { get; set; }

        /// <summary>
        /// Whether the view is folded to a tab at the side of the main window (auto hide).
        /// </summary>
        public bool IsCollapsed { get; set; }

        /// <summary>
        /// Whether the view or one of its children has the focus.
        /// </summary>
        public bool IsActive
        {
            get { return ContainsFocus; }
        }

        /// <summary>
        /// Whether the view is only meant for testing (the TestView attribute of its configuration).
        /// </summary>
        public bool IsTestView { get; private set; }

        /// <summary>
        /// Whether the view can be opened now; its button is disabled while it cannot. A view can
        /// unless it says otherwise.
        /// </summary>
        public virtual bool CanOpen()
        {
            return true;
        }

        /// <summary>
        /// Whether the view's button is shown.
        /// </summary>
        public virtual bool IsVisible()
        {
            return true;
        }

        /// <summary>
        /// Whether the view's button also stands on the Home tab.
        /// </summary>
        public virtual bool ShownInHomeTab
        {
            get { return false; }
        }

        public void TestView(string testView)
        {
            bool isTestView;
            IsTestView = bool.TryParse(testView, out isTestView) && isTestView;
        }
    }
}
