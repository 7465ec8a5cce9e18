using System;
using System.Collections.Generic;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.UI.ExplorerView.ChildBuilders
{
    /// <summary>
    /// Child builder for a model's child: the root folder of its task tree, built again when the model reads its task
    /// tree again
    /// </summary>
    public class TaskRootQuadriModelBuilder : NodeChildBuilderBase
    {
        /// <summary>
        /// Returns the node of the model's root task folder
        /// </summary>
        public override ICollection<NodeBase> BuildAll(object parent, NodeFactory factory)
        {
            var result = new List<NodeBase>();
            ITaskFolder root = (parent as QuadriModel)?.TaskRoot;
            if (root != null)
            {
                result.Add(factory.Build(root));
            }
            return result;
        }

        /// <summary>
        /// Support only for a model as parent
        /// </summary>
        public override Type ParentType
        {
            get { return typeof(QuadriModel); }
        }

        /// <summary>
        /// A model has its task tree's root folder
        /// </summary>
        public override bool HasChildren(object parent, NodeFactory factory)
        {
            return (parent as QuadriModel)?.TaskRoot != null;
        }

        protected override void RegisterParentEventHandlers(object parent)
        {
            base.RegisterParentEventHandlers(parent);
            if (parent is QuadriModel model)
            {
                model.TaskModelReloading += TaskModelReloading;
                model.TaskModelReloaded += TaskModelReloaded;
            }
        }

        protected override void UnregisterParentEventHandlers(object parent)
        {
            base.UnregisterParentEventHandlers(parent);
            if (parent is QuadriModel model)
            {
                model.TaskModelReloading -= TaskModelReloading;
                model.TaskModelReloaded -= TaskModelReloaded;
            }
        }

        private void TaskModelReloading(object sender, EventArgs e)
        {
            Factory.TearDownAndRemoveChild(sender, ((QuadriModel)sender).TaskRoot);
        }

        private void TaskModelReloaded(object sender, EventArgs e)
        {
            Factory.BuildAndAddChild(sender, ((QuadriModel)sender).TaskRoot);
        }
    }
}
