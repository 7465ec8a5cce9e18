using Cyvovo.Core.Tools;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    /// <summary>
    /// The view the DWG export draws: the plan (or section) presentation task chosen, none (0) for the active window,
    /// and the section shown of a section task.
    /// </summary>
    public class SelectPlanViewOptions : ToolOptions
    {
        private int m_taskTypeId;
        private bool m_enabled;

        /// <summary>
        /// The id of the presentation task exported; 0 exports the active window.
        /// </summary>
        public int TaskTypeID
        {
            get { return m_taskTypeId; }
            set
            {
                if (value != m_taskTypeId)
                {
                    m_taskTypeId = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// The section of a cross-section task exported.
        /// </summary>
        public int CurSecIndex { get; set; }

        /// <summary>
        /// Whether the choice can be changed (not while a preview is shown).
        /// </summary>
        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                if (value != m_enabled)
                {
                    m_enabled = value;
                    NotifyChange();
                }
            }
        }

        public override void Reset()
        {
            TaskTypeID = 0;
            CurSecIndex = 0;
            Enabled = true;
        }
    }
}
