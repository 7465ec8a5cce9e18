namespace Cyvovo.Novapoint.Tools
{
    using Cyvovo.Core.Tools;
    using Cyvovo.Novapoint.Core;

    /// <summary>
    /// Options of the EDS task selection sub tool: the model whose tasks are offered and the
    /// external data source task (Wms, Orthophoto or QuadriDcmPreview) chosen as background for
    /// an import or export. Task id 0 means "None".
    /// </summary>
    public sealed class EDSTaskToolOptions : ToolOptions
    {
        private int m_SelectedEDSTask;

        public EDSTaskToolOptions()
        {
            Reset();
        }

        /// <summary>
        /// Drops the model and the chosen task.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            CurrentModel = null;
            SelectedEDSTask = 0;
            EndUpdate();
        }

        /// <summary>
        /// The model whose task tree holds the EDS tasks.
        /// </summary>
        public QuadriModel CurrentModel { get; set; }

        /// <summary>
        /// Task type id of the chosen EDS task, 0 for none. A change notifies listeners.
        /// </summary>
        public int SelectedEDSTask
        {
            get { return m_SelectedEDSTask; }
            set
            {
                if (value != m_SelectedEDSTask)
                {
                    m_SelectedEDSTask = value;
                    NotifyChange();
                }
            }
        }
    }
}
