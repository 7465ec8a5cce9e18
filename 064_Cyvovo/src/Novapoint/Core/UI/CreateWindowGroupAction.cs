using System.Linq;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// The kinds of window that show model data (the plan and 3D views the configuration defines) as a group of
    /// actions: one <see cref="CreateWindowAction"/> for each such window definition of the window manager, found as
    /// "Cyvovo.Novapoint.Core.UI.CreateWindowGroupAction:" followed by the window's class name. Run on a model, a
    /// query, a task or a list of these, it opens a new window of that kind on it.
    /// </summary>
    public class CreateWindowGroupAction : GroupAction
    {
        private UiWindowManager m_WindowManager;

        public CreateWindowGroupAction()
            : base(typeof(CreateWindowGroupAction).FullName)
        {
        }

        /// <summary>
        /// Brings the sub actions in line with the window definitions of the window manager.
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
                m_WindowManager.WindowDefinitionsChanged += WindowManager_WindowDefinitionsChanged;
            }
            for (int i = SubActionList.Count - 1; i >= 0; i--)
            {
                var action = SubActionList[i] as CreateWindowAction;
                if (action == null || !windowManager.WindowDefinitions.Contains(action.Definition))
                {
                    SubActionList.RemoveAt(i);
                }
            }
            foreach (UiWindowDefinition definition in windowManager.WindowDefinitions.Where(d => d.WindowType != null && typeof(DataWindow).IsAssignableFrom(d.WindowType)))
            {
                if (base.GetSubAction(definition.WindowType.FullName) == null)
                {
                    SubActionList.Add(new CreateWindowAction(definition, FullId));
                }
            }
        }

        /// <summary>
        /// The action of the window class of that name; definitions added since the last call are taken in.
        /// </summary>
        public override ActionBase GetSubAction(string subActionId)
        {
            SubActionsRequested();
            return base.GetSubAction(subActionId);
        }

        private void WindowManager_WindowDefinitionsChanged(object sender, ObservableCollectionEventArgs<UiWindowDefinition> e)
        {
            SubActionsRequested();
        }
    }
}
