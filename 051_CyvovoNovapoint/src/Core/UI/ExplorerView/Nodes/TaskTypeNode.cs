using System;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.UI.ExplorerView.Nodes
{
    /// <summary>
    /// Visual class for a task folder or a task of a model's task tree: its name, and for a task the icon of its
    /// task type.
    /// </summary>
    public class TaskTypeNode : NodeBase
    {
        private readonly ITaskType m_TaskType;

        /// <summary>
        /// Constructor of the visual class for a task folder or task
        /// </summary>
        /// <param name="taskType">The task folder or task</param>
        public TaskTypeNode(ITaskType taskType)
            : base(taskType)
        {
            m_TaskType = taskType;
        }

        /// <summary>
        /// The name of the folder or task; the root folder, which has none, shows its path.
        /// </summary>
        public override string Text
        {
            get { return string.IsNullOrEmpty(m_TaskType.Name) ? m_TaskType.Path : m_TaskType.Name; }
            set { }
        }

        /// <summary>
        /// The path of the folder or task in its task tree.
        /// </summary>
        public override string ToolTip
        {
            get { return m_TaskType.Path; }
        }

        /// <summary>
        /// The root folder of a task tree shows its folders and tasks at once.
        /// </summary>
        public override bool AutoExpand
        {
            get { return m_TaskType.ParentFolder == null; }
        }

        /// <summary>
        /// A task's image is registered under its task type's tag; a folder has none.
        /// </summary>
        public override string ImageKey
        {
            get { return (m_TaskType as QuadriTaskDefinition)?.TaskTypeTag; }
        }

        /// <summary>
        /// Registers the icon of the task's type.
        /// </summary>
        public override void RegisterImages()
        {
            if (!string.IsNullOrEmpty(ImageKey))
            {
                RegisterImageKey(ImageKey, GenericTaskSerializer.FindTaskTypeDefinition(ImageKey)?.Icon);
            }
        }

        protected override void RegisterEventHandlers(object tag)
        {
            base.RegisterEventHandlers(tag);
            if (tag is QuadriTaskType taskType)
            {
                taskType.Changed += TaskTypeChanged;
            }
        }

        protected override void UnregisterEventHandlers(object tag)
        {
            base.UnregisterEventHandlers(tag);
            if (tag is QuadriTaskType taskType)
            {
                taskType.Changed -= TaskTypeChanged;
            }
        }

        private void TaskTypeChanged(object sender, EventArgs e)
        {
            NotifyChanged();
        }
    }
}
