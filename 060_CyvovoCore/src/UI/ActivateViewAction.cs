using Cyvovo.Core.Actions;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Shows a view, or hides it when it is shown; the action is checked while the view is open.
    /// </summary>
    public class ActivateViewAction : ActionBase
    {
        public ActivateViewAction(UiViewBase view, string parentActionId)
            : base(view.ID, view.Text, view.Tooltip, parentActionId)
        {
            View = view;
            Icons = view.Icons;
            Checked = view.IsOpen;
            view.VisibleChanged += (sender, e) => Checked = View.IsOpen;
        }

        public UiViewBase View { get; }

        public override void Execute()
        {
            if (View.IsOpen)
            {
                View.Hide();
            }
            else
            {
                View.Show();
                View.Activate();
            }
            ActionReport.InitiateViewGroupUsageReport(m_AnalyticsService, FullId);
        }

        /// <summary>
        /// An open view can always be hidden; a closed one shown only when it can be opened now.
        /// </summary>
        public override bool IsAllowedToRun(object target)
        {
            return !View.IsDisposed && (View.IsOpen || View.CanOpen());
        }

        /// <summary>
        /// Refreshes the state shown in the UI: enabled when it may run, shown when the view's button is.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (!View.IsDisposed)
                Visible = View.IsVisible();
        }
    }
}
