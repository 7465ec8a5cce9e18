using System;
using System.Reflection;
using System.Windows.Forms;
using AnalyticsReporter.Interfaces;

namespace Cyvovo.Core.Actions
{
    /// <summary>
    /// Base of every action: something the user can run from a menu, a ribbon or a toolbar.
    /// It holds what the UI shows of it (text, tool tip, icons, shortcut, enabled, visible and
    /// checked state) and tells its listeners through <see cref="Changed"/> when any of that changes.
    /// Changes made between <see cref="BeginUpdate"/> and <see cref="EndUpdate"/> are reported once.
    /// </summary>
    public abstract class ActionBase : IAddAnalytics
    {
        private string m_Text;
        private string m_ToolTip;
        private Shortcut m_Shortcut = Shortcut.None;
        private IconHandler m_Icons;
        private SuperToolTip m_SuperToolTip;
        private bool m_Enabled = true;
        private bool m_Visible = true;
        private bool m_Checked;
        private int m_UpdateCount;
        private ActionChangeType m_PendingChanges = ActionChangeType.None;

        /// <summary>
        /// Analytics service the action reports its use to; null until one is added.
        /// </summary>
        protected IAnalyticsService m_AnalyticsService;

        protected ActionBase(string id)
            : this(id, string.Empty, string.Empty, null)
        {
        }

        /// <summary>
        /// A sub action gives the full id of its parent, and is found through "parent:id".
        /// </summary>
        protected ActionBase(string id, string text, string toolTip, string parentActionId)
        {
            Id = id;
            ParentActionId = parentActionId;
            m_Text = text;
            m_ToolTip = toolTip;
        }

        #region Properties

        public string Id { get; }

        /// <summary>
        /// Full id of the parent action, or null for a top level action.
        /// </summary>
        public string ParentActionId { get; }

        /// <summary>
        /// The id the action is found under in the action manager: "parent:id" for a sub action.
        /// </summary>
        public string FullId
        {
            get { return string.IsNullOrEmpty(ParentActionId) ? Id : ParentActionId + ":" + Id; }
        }

        public virtual string Text
        {
            get { return m_Text; }
            set
            {
                if (m_Text != value)
                {
                    m_Text = value;
                    NotifyChange(ActionChangeType.Text);
                }
            }
        }

        public virtual string ToolTip
        {
            get { return m_ToolTip; }
            set
            {
                if (m_ToolTip != value)
                {
                    m_ToolTip = value;
                    NotifyChange(ActionChangeType.ToolTipText);
                }
            }
        }

        public Shortcut Shortcut
        {
            get { return m_Shortcut; }
            set
            {
                if (m_Shortcut != value)
                {
                    m_Shortcut = value;
                    NotifyChange(ActionChangeType.Shortcut);
                }
            }
        }

        public IconHandler Icons
        {
            get { return m_Icons; }
            set
            {
                if (m_Icons != value)
                {
                    m_Icons = value;
                    NotifyChange(ActionChangeType.Image | ActionChangeType.LargeImage);
                }
            }
        }

        public SuperToolTip SuperToolTip
        {
            get { return m_SuperToolTip; }
            set
            {
                if (m_SuperToolTip != value)
                {
                    m_SuperToolTip = value;
                    NotifyChange(ActionChangeType.SuperToolTip);
                }
            }
        }

        /// <summary>
        /// Set by <see cref="Update"/> from <see cref="IsAllowedToRun()"/>.
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    NotifyChange(ActionChangeType.Enabled);
                }
            }
        }

        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                if (m_Visible != value)
                {
                    m_Visible = value;
                    NotifyChange(ActionChangeType.Visible);
                }
            }
        }

        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                if (m_Checked != value)
                {
                    m_Checked = value;
                    NotifyChange(ActionChangeType.Checked);
                }
            }
        }

        #endregion

        /// <summary>
        /// Raised when the action has changed; the arguments tell what changed.
        /// </summary>
        public event EventHandler<ActionChangedEventArgs> Changed;

        #region Running

        /// <summary>
        /// Runs the action.
        /// </summary>
        public abstract void Execute();

        /// <summary>
        /// Runs the action on a target; actions that need no target run <see cref="Execute()"/>.
        /// </summary>
        public virtual void Execute(object target)
        {
            Execute();
        }

        /// <summary>
        /// Whether the action may run now, without a target.
        /// </summary>
        public virtual bool IsAllowedToRun()
        {
            return IsAllowedToRun(null);
        }

        /// <summary>
        /// Whether the action may run now on the target; the base allows it.
        /// </summary>
        public virtual bool IsAllowedToRun(object target)
        {
            return true;
        }

        /// <summary>
        /// Refreshes the state shown in the UI: the action is enabled when it may run.
        /// </summary>
        public virtual void Update()
        {
            Enabled = IsAllowedToRun();
        }

        /// <summary>
        /// Returns the sub action with the given id (chained with ':'), or null; the base has none.
        /// </summary>
        public virtual ActionBase GetSubAction(string subActionId)
        {
            return null;
        }

        #endregion

        #region Change notification

        /// <summary>
        /// Holds back change notifications until the matching <see cref="EndUpdate"/>.
        /// </summary>
        public void BeginUpdate()
        {
            m_UpdateCount++;
        }

        /// <summary>
        /// Reports the changes gathered since the first <see cref="BeginUpdate"/> as one change.
        /// </summary>
        public void EndUpdate()
        {
            if (m_UpdateCount > 0 && --m_UpdateCount == 0 && m_PendingChanges != ActionChangeType.None)
            {
                ActionChangeType changes = m_PendingChanges;
                m_PendingChanges = ActionChangeType.None;
                OnChanged(new ActionChangedEventArgs(changes));
            }
        }

        /// <summary>
        /// Tells the listeners that the given aspects have changed (at once, or at EndUpdate).
        /// </summary>
        protected void NotifyChange(ActionChangeType changeType)
        {
            if (m_UpdateCount > 0)
            {
                m_PendingChanges |= changeType;
                return;
            }
            OnChanged(new ActionChangedEventArgs(changeType));
        }

        protected virtual void OnChanged(ActionChangedEventArgs e)
        {
            Changed?.Invoke(this, e);
        }

        #endregion

        public virtual void AddAnalyticsService(IAnalyticsService service)
        {
            m_AnalyticsService = service;
        }

        public override string ToString()
        {
            return FullId;
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
