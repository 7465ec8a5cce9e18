/*
 * Debug panel that shows the application's current finite state machine in a property grid and the
 * manager's FSM stack in a list. It attaches to the FsmManager only while the control and all of
 * its ancestors are visible, and detaches when hidden. SetFSMManager and SetCurrentFSM swap the
 * event subscriptions and refresh both views, and the two event handlers keep the views current
 * afterwards.
 */
using System;
using System.Windows.Forms;

using Cyvovo.Core.Interaction;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Application;

using Cyvovo.Core.UI.Forms;


namespace Cyvovo.Core.UI.Debug
{
    public partial class FSMDebugView : UiViewBase
    {
        #region Construction

        public FSMDebugView()
        {
            InitializeComponent();

            // The control starts hidden. The manager is attached only once OnVisibleChanged finds
            // the control shown inside a fully visible parent chain.
            Visible = false;
        }
        #endregion

        #region Overrides

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (((Parent != null) && (ControlIsVisible(this))))
                SetFSMManager(ApplicationBase.Instance.FsmManager);
            else
                SetFSMManager(null);
        }

        /// <summary>
        /// Indicates if the control is visible by visiting its parents
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static bool ControlIsVisible(Control c)
        {
            // Recurses up the Parent chain. The result is true only if c and every ancestor up to
            // the top-level control are Visible.
            var parent = c.Parent;
            return ((c.Visible)
                    && ((parent == null) || (ControlIsVisible(parent))));
        }
        #endregion

        #region private interface

        private void SetFSMManager(FsmManager fsmManager)
        {
            // The reference check stops a repeated call with the same manager from subscribing
            // CurrentChanged twice. The old FSM is dropped before m_FSMManager is replaced, and
            // the new current FSM is shown before CurrentChanged is hooked.
            if (!ReferenceEquals(fsmManager, m_FSMManager))
            {
                if (m_FSMManager != null)
                {
                    m_FSMManager.CurrentChanged -= FSMManager_CurrentChanged;

                    SetCurrentFSM(null);
                }

                m_FSMManager = fsmManager;

                if (fsmManager != null)
                {
                    SetCurrentFSM(m_FSMManager.Current);

                    m_FSMManager.CurrentChanged += FSMManager_CurrentChanged;
                }
            }
        }

        private void SetCurrentFSM(FiniteStateMachine fsm)
        {
            // The same reference returns at once, leaving both the subscription and the views
            // untouched. With no manager attached, the null-conditional yields null and
            // UpdateFsmStack just empties the list.
            if (ReferenceEquals(fsm, m_CurrentFSM))
                return;

            if (m_CurrentFSM != null)
                m_CurrentFSM.StateExecuted -= CurrentFSM_StateExecuted;

            m_CurrentFSM = fsm;

            if (fsm != null)
                fsm.StateExecuted += CurrentFSM_StateExecuted;

            propertyGridFSM.SelectedObject = fsm;
            UpdateFsmStack(m_FSMManager?.GetStackSnapShot());
        }

        private void UpdateFsmStack(FiniteStateMachine[] fsms)
        {
            this.listViewLog.SuspendLayout();
            this.listViewLog.Items.Clear();
            if (fsms != null)
            {
                foreach (var fsm in fsms)
                {
                    var item = this.listViewLog.Items.Add(fsm.Name);
                    // A row gets a state column only when its FSM has a current state, so some
                    // rows have a single sub-item.
                    if (fsm.CurrentState != null)
                       item.SubItems.Add(fsm.CurrentState.ToString());
                }
            }
            this.listViewLog.ResumeLayout();
        }
        #endregion

        #region Event handlers

        private void CurrentFSM_StateExecuted(
            object sender,
            FiniteStateMachine.StateExecutedEventArgs stateExecutedEventArgs)
        {
            // Reassigning SelectedObject makes the grid show the state that was just executed.
            propertyGridFSM.SelectedObject = m_CurrentFSM;
            if (m_CurrentFSM == null)
                return;

            // Only the first row is refreshed, and only when its text equals the current FSM's
            // name and it already has a state column. An interpolated null state becomes an empty
            // string.
            if (this.listViewLog.Items.Count > 0)
            {
                var item = this.listViewLog.Items[0];
                if (item.Text == m_CurrentFSM.Name)
                {
                    var subItems = item.SubItems;
                    var newState = $"{m_CurrentFSM.CurrentState}";
                    if (subItems.Count >= 2)
                    {
                        var subItem = subItems[1];
                        if (subItem.Text != newState)
                            subItem.Text = newState;
                    }
                }
            }
        }

        private void FSMManager_CurrentChanged(
            object sender,
            EventArgs eventArgs)
        {
            SetCurrentFSM(m_FSMManager.Current);
        }
        #endregion

        #region Attributes
        private FsmManager m_FSMManager;
        private FiniteStateMachine m_CurrentFSM;
        #endregion
    }
}
