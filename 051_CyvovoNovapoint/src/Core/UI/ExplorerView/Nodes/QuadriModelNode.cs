using System;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.UI.ExplorerView.Nodes
{
    /// <summary>
    /// Visual class for an open model: its name, bold while it is the active model.
    /// </summary>
    public class QuadriModelNode : NodeBase
    {
        private readonly QuadriModel m_Model;

        /// <summary>
        /// Constructor of the visual class for a model
        /// </summary>
        /// <param name="model">The model</param>
        public QuadriModelNode(QuadriModel model)
            : base(model)
        {
            m_Model = model;
        }

        /// <summary>
        /// The model's name.
        /// </summary>
        public override string Text
        {
            get { return m_Model.Name; }
            set { }
        }

        /// <summary>
        /// The model's file.
        /// </summary>
        public override string ToolTip
        {
            get { return m_Model.FileName; }
        }

        /// <summary>
        /// Bold for the active model.
        /// </summary>
        public override RenderHint RenderHint
        {
            get { return ReferenceEquals(ApplicationBase.DataManager.ActiveModel, m_Model) ? RenderHint.Bold : RenderHint.Default; }
        }

        /// <summary>
        /// A model shows its task tree at once.
        /// </summary>
        public override bool AutoExpand
        {
            get { return true; }
        }

        protected override void RegisterEventHandlers(object tag)
        {
            base.RegisterEventHandlers(tag);
            ApplicationBase.DataManager.ActiveModelChanged += ActiveModelChanged;
        }

        protected override void UnregisterEventHandlers(object tag)
        {
            base.UnregisterEventHandlers(tag);
            ApplicationBase.DataManager.ActiveModelChanged -= ActiveModelChanged;
        }

        private void ActiveModelChanged(object sender, EventArgs e)
        {
            NotifyChanged();
        }
    }
}
