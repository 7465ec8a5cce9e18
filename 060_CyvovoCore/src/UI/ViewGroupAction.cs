using System;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// The views of the main window as a group of actions: one <see cref="ActivateViewAction"/>
    /// for each view the window manager holds, found as "Cyvovo.Core.UI.ViewGroupAction:viewId".
    /// </summary>
    public class ViewGroupAction : GroupAction
    {
        private UiWindowManager m_WindowManager;

        public ViewGroupAction()
            : base(typeof(ViewGroupAction).FullName)
        {
            Sort = true;
        }

        /// <summary>
        /// Brings the sub actions in line with the views of the window manager.
        /// </summary>
        protected override void SubActionsRequested()
        {
            UiWindowManager windowManager = ApplicationBase.Instance?.UI?.WindowManager;
            if (windowManager == null)
            {
                return;
            }
            if (m_WindowManager != windowManager)
            {
                m_WindowManager = windowManager;
                m_WindowManager.ViewsChanged += WindowManager_ViewsChanged;
            }
            for (int i = SubActionList.Count - 1; i >= 0; i--)
            {
                var action = SubActionList[i] as ActivateViewAction;
                if (action == null || !windowManager.Views.Contains(action.View))
                {
                    SubActionList.RemoveAt(i);
                }
            }
            foreach (UiViewBase view in windowManager.Views)
            {
                if (!string.IsNullOrEmpty(view.ID) && base.GetSubAction(view.ID) == null)
                {
                    SubActionList.Add(new ActivateViewAction(view, FullId));
                }
            }
        }

        /// <summary>
        /// The action of the view with the given id; views added since the last call are taken in.
        /// </summary>
        public override ActionBase GetSubAction(string subActionId)
        {
            SubActionsRequested();
            return base.GetSubAction(subActionId);
        }

        private void WindowManager_ViewsChanged(object sender, ObservableCollectionEventArgs<UiViewBase> e)
        {
            SubActionsRequested();
        }
    }
}
