using System;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// Options of a tool that works on a model the user chooses among the open ones (the source model of its input).
    /// </summary>
    public class ModelSelectionToolOptions : ToolOptions
    {
        private QuadriModel m_SelectedModel;

        /// <summary>
        /// The chosen model; null until one is chosen.
        /// </summary>
        public QuadriModel SelectedModel
        {
            get { return m_SelectedModel; }
            set
            {
                if (m_SelectedModel == value) return;
                m_SelectedModel = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// The model of <paramref name="binder"/> with the id <paramref name="modelId"/> (a task keeps its model by
        /// id); null when the binder holds none.
        /// </summary>
        public QuadriModel FindModelFromGUID(Binder binder, Guid modelId)
        {
            return binder?.FindModel(modelId) as QuadriModel;
        }

        public override void Reset()
        {
            m_SelectedModel = null;
            NotifyChange();
        }
    }
}
