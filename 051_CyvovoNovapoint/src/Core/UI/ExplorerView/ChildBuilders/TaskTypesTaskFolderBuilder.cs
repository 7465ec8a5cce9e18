using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.UI.ExplorerView.ChildBuilders
{
    /// <summary>
    /// Child builder for a task folder's children: its folders and tasks, followed as they are added and removed
    /// </summary>
    public class TaskTypesTaskFolderBuilder : NodeChildBuilderBase
    {
        /// <summary>
        /// Returns the nodes of the folder's folders and tasks
        /// </summary>
        public override ICollection<NodeBase> BuildAll(object parent, NodeFactory factory)
        {
            var folder = parent as ITaskFolder;
            if (folder == null)
            {
                return new List<NodeBase>();
            }
            return folder.SubTaskTypes.Select(factory.Build).Where(node => node != null).ToList();
        }

        /// <summary>
        /// Support only for a task folder as parent
        /// </summary>
        public override Type ParentType
        {
            get { return typeof(ITaskFolder); }
        }

        /// <summary>
        /// True when the folder holds folders or tasks
        /// </summary>
        public override bool HasChildren(object parent, NodeFactory factory)
        {
            var folder = parent as ITaskFolder;
            return folder != null && folder.SubTaskTypeCount > 0;
        }

        protected override void RegisterParentEventHandlers(object parent)
        {
            base.RegisterParentEventHandlers(parent);
            if (parent is ITaskFolder folder)
            {
                folder.SubTaskTypeAdded += SubTaskTypeAdded;
                folder.SubTaskTypeRemoved += SubTaskTypeRemoved;
            }
        }

        protected override void UnregisterParentEventHandlers(object parent)
        {
            base.UnregisterParentEventHandlers(parent);
            if (parent is ITaskFolder folder)
            {
                folder.SubTaskTypeAdded -= SubTaskTypeAdded;
                folder.SubTaskTypeRemoved -= SubTaskTypeRemoved;
            }
        }

        private void SubTaskTypeAdded(object sender, QuadriTaskTypeEventArgs e)
        {
            Factory.BuildAndAddChild(sender, e.AffectedTaskType);
        }

        private void SubTaskTypeRemoved(object sender, QuadriTaskTypeEventArgs e)
        {
            Factory.TearDownAndRemoveChild(sender, e.AffectedTaskType);
        }
    }
}
