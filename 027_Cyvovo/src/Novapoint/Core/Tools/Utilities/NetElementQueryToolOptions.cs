using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.Tools.Utilities
{
    /// <summary>
    /// Options of the net element query sub-tool: the selection (query) a network tool reads its input net elements
    /// with, the model it runs on, and the net elements the last run found.
    /// </summary>
    public class NetElementQueryToolOptions : ToolOptions
    {
        private QuadriSelection m_SelectionQuery = new QuadriSelection { IsNetElementQuery = true };
        private QuadriModel m_CurrentModel;
        private SelectionSet m_CurrentNetElements;

        public QuadriSelection SelectionQuery
        {
            get { return m_SelectionQuery; }
            set
            {
                m_SelectionQuery = value;
                m_CurrentNetElements = null;
                NotifyChange();
            }
        }

        public QuadriModel CurrentModel
        {
            get { return m_CurrentModel; }
            set
            {
                if (m_CurrentModel == value) return;
                m_CurrentModel = value;
                m_CurrentNetElements = null;
                NotifyChange();
            }
        }

        /// <summary>
        /// The net elements the query selects in the current model (run when not run since the query or model
        /// changed); empty without a model.
        /// </summary>
        public SelectionSet CurrentNetElements
        {
            get
            {
                if (null == m_CurrentNetElements)
                    RunCurrentQuery(true);
                return m_CurrentNetElements ?? new SelectionSet();
            }
        }

        /// <summary>
        /// Runs the selection on the current model and keeps what it found; null without a model or a selection.
        /// </summary>
        public QuadriNetElementSet RunCurrentQuery(bool fromMemory)
        {
            if (null == m_CurrentModel || null == m_SelectionQuery)
                return null;
            QuadriNetElementSet netElements = m_CurrentModel.Project.GetNetElementsBySelection(m_SelectionQuery, null, fromMemory);
            m_CurrentNetElements = new SelectionSet();
            for (int i = 0; i < netElements.Count; i++)
                m_CurrentNetElements.Add(netElements.GetItem(i));
            return netElements;
        }

        public override void Reset()
        {
            m_SelectionQuery = new QuadriSelection { IsNetElementQuery = true };
            m_CurrentModel = null;
            m_CurrentNetElements = null;
            NotifyChange();
        }
    }
}
