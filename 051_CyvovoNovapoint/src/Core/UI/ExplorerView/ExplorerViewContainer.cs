using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.UI.ExplorerView.Builders;
using Cyvovo.Novapoint.Core.UI.ExplorerView.ChildBuilders;
using Divelements.SandGrid;

namespace Cyvovo.Novapoint.Core.UI.ExplorerView
{
    /// <summary>
    /// The explorer: the open models and their task trees. The folders, tasks or model chosen in it are the
    /// current selection (the jobs of the Tasks tab act on a selected task folder or task); the context menu of a
    /// node offers the actions written for its model, task folder or task.
    /// </summary>
    public class ExplorerViewContainer : UiViewBase
    {
        /// <summary>
        /// The actions of a model's context menu: the windows that show it, every action of the model actions and the
        /// area of interest's, and for a workset the server's receive, reservation status and delete. An id ending in a dot stands for every action whose id starts with it, one ending in a
        /// colon for the sub actions of that group action.
        /// </summary>
        private static readonly string[] s_ModelActionIds =
        {
            "Cyvovo.Novapoint.Core.UI.CreateWindowGroupAction:",
            "Cyvovo.Novapoint.QuadriModelActions.",
            "Cyvovo.Novapoint.Tools.AreaOfInterestTool",
            "Cyvovo.Novapoint.Tools.AreaOfInterestTool:Edit",
            "Cyvovo.Novapoint.ShowAreaOfInterestAction",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.QuadriDCMReceiveActionWithPreview",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.RefreshLockedBy",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.DeleteWorkset",
        };

        /// <summary>
        /// The actions of a task folder's context menu: the process template's, the model actions written
        /// for a task folder, and a workset's reserve, release and share of it.
        /// </summary>
        private static readonly string[] s_FolderActionIds =
        {
            "Cyvovo.Novapoint.ProcessTemplateHelper.Insert",
            "Cyvovo.Novapoint.ProcessTemplateHelper.Save",
            "Cyvovo.Novapoint.QuadriModelActions.ShowObjectAsJson",
            "Cyvovo.Novapoint.QuadriModelActions.DebugSaveTaskModel",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.ReserveAction",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.ReleaseAction",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.ReserveSelectedItemsOnlyAction",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.ReleaseSelectedItemsOnlyAction",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.ShareSelectedAction",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.ShareAndReleaseSelectedAction",
        };

        /// <summary>
        /// The actions of a task's context menu: the windows that show its last result, the model actions written
        /// for a task, and a workset's reserve, release and share of it.
        /// </summary>
        private static readonly string[] s_TaskActionIds =
        {
            "Cyvovo.Novapoint.Core.UI.CreateWindowGroupAction:",
            "Cyvovo.Novapoint.QuadriModelActions.ShowObjectAsJson",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.ReserveAction",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.ReleaseAction",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.ShareSelectedAction",
            "Cyvovo.Novapoint.Core.Server.UI.ServerActions.ShareAndReleaseSelectedAction",
        };

        private readonly VisualNodesTreeControl m_Tree;
        private bool m_Listening;

        public ExplorerViewContainer()
        {
            m_Tree = new VisualNodesTreeControl { Dock = DockStyle.Fill, AllowMultipleSelection = false };
            m_Tree.NodeFactory.Builders.Add(new QuadriModelBuilder());
            m_Tree.NodeFactory.Builders.Add(new TaskTypeBuilder());
            m_Tree.NodeFactory.ChildBuilders.Add(new TaskRootQuadriModelBuilder());
            m_Tree.NodeFactory.ChildBuilders.Add(new TaskTypesTaskFolderBuilder());
            m_Tree.SelectionChanged += TreeSelectionChanged;
            m_Tree.ContextMenuStrip = new ContextMenuStrip();
            m_Tree.ContextMenuStrip.Opening += ContextMenuOpening;
            Controls.Add(m_Tree);
        }

        public ExplorerViewContainer(string text) : this()
        {
            Text = text;
        }

        public ExplorerViewContainer(string text, string id) : this(text)
        {
            ID = id;
        }

        /// <summary>
        /// The tree of the models, task folders and tasks.
        /// </summary>
        public VisualNodesTreeControl Tree
        {
            get { return m_Tree; }
        }

        /// <summary>
        /// The entries of the node's context menu: one for each action written for its object, enabled where the
        /// action may run on it and checked where it says so; choosing one runs the action on the object.
        /// </summary>
        public List<ToolStripMenuItem> GetMenuItems(NodeBase node)
        {
            string[] ids = node?.Tag is QuadriModel ? s_ModelActionIds
                : node?.Tag is ITaskFolder ? s_FolderActionIds
                : node?.Tag is QuadriTaskDefinition ? s_TaskActionIds
                : new string[0];
            ActionManager actionManager = ApplicationBase.Instance.ActionManager;
            var items = new List<ToolStripMenuItem>();
            foreach (ActionBase action in ids.SelectMany(id => id.EndsWith(".") ? actionManager.NormalActions.Where(action => action.Id.StartsWith(id))
                : id.EndsWith(":") ? (actionManager.Find(id.TrimEnd(':')) as GroupAction)?.SubActions ?? Enumerable.Empty<ActionBase>()
                : new[] { actionManager.Find(id) }).Where(action => action != null))
            {
                object target = node.Tag;
                var item = new ToolStripMenuItem(action.Text) { Enabled = action.IsAllowedToRun(target) };
                item.Checked = action.Checked;
                item.Click += (sender, e) => action.Execute(target);
                items.Add(item);
            }
            return items;
        }

        protected override void OnOpen(FormOpenEventArgs e)
        {
            base.OnOpen(e);
            if (m_Listening)
            {
                return;
            }
            m_Listening = true;
            foreach (QuadriModel model in ApplicationBase.DataManager.Models.OfType<QuadriModel>())
            {
                m_Tree.AddRootObject(model);
            }
            ApplicationBase.DataManager.ModelAdded += ModelAdded;
            ApplicationBase.DataManager.ModelRemoved += ModelRemoved;
        }

        protected override void OnClose()
        {
            if (!m_Listening)
            {
                return;
            }
            m_Listening = false;
            ApplicationBase.DataManager.ModelAdded -= ModelAdded;
            ApplicationBase.DataManager.ModelRemoved -= ModelRemoved;
            foreach (NodeBase node in m_Tree.Rows.Cast<GridRow>().Select(m_Tree.GetRowNode).ToList())
            {
                m_Tree.RemoveRootObject(node.Tag);
            }
            base.OnClose();
        }

        private void ModelAdded(object sender, ModelEventArgs e)
        {
            if (e.Model is QuadriModel)
            {
                m_Tree.AddRootObject(e.Model);
            }
        }

        private void ModelRemoved(object sender, ModelEventArgs e)
        {
            m_Tree.RemoveRootObject(e.Model);
        }

        /// <summary>
        /// The object of the node chosen becomes the current selection, through the edit actions' select item action.
        /// </summary>
        private void TreeSelectionChanged(object sender, Divelements.SandGrid.SelectionChangedEventArgs e)
        {
            object chosen = m_Tree.GetRowNode(m_Tree.SelectedElements.OfType<GridRow>().FirstOrDefault())?.Tag;
            ActionBase selectItem = ApplicationBase.Instance.ActionManager.Find("Cyvovo.Core.UI.EditActions.SelectItem");
            if (chosen != null && selectItem != null && selectItem.IsAllowedToRun(chosen))
            {
                selectItem.Execute(chosen);
            }
        }

        private void ContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip menu = m_Tree.ContextMenuStrip;
            menu.Items.Clear();
            NodeBase node = m_Tree.GetRowNode(m_Tree.SelectedElements.OfType<GridRow>().FirstOrDefault());
            menu.Items.AddRange(GetMenuItems(node).ToArray<ToolStripItem>());
            e.Cancel = menu.Items.Count == 0;
        }
    }
}
