using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.UI.ExplorerView.Builders;
using Cyvovo.Novapoint.Core.UI.ExplorerView.ChildBuilders;
using Divelements.SandGrid;

namespace Cyvovo.Novapoint.Core.UI.ExplorerView
{
    /// <summary>
    /// The explorer: the open models and their task trees. The folders or tasks chosen in it are the current
    /// selection (the jobs of the Tasks tab act on a selected task folder or task); a model chosen leaves the selection
    /// as it is (e.g. a ref link selected in the model's plan window). The context menu of a node offers the actions
    /// written for its model, task folder or task, and on a model those written for its one object selected.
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
                // An action of the model's menu written for one of its objects (Select Connected Features on a ref link,
                // Disconnect Features on a feature) takes the object selected in the model, e.g. in its plan window.
                object selected = SelectedObjectOf(node.Tag as QuadriModel);
                if (selected != null && !action.IsAllowedToRun(target) && action.IsAllowedToRun(selected))
                {
                    target = selected;
                }
                var item = new ToolStripMenuItem(action.Text) { Enabled = action.IsAllowedToRun(target) };
                item.Checked = action.Checked;
                item.Click += (sender, e) => action.Execute(target);
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// The one object selected, where it is an object of the model; else null.
        /// </summary>
        private static object SelectedObjectOf(QuadriModel model)
        {
            ReadOnlySelectionSet selection = SelectManager.Instance.CurrentSelection;
            QuadriBase selected = selection.Count == 1 ? selection.FirstObjectItem as QuadriBase : null;
            return model != null && selected != null && ReferenceEquals(selected.Model, model) ? selected : null;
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
        /// The folder or task of the node chosen becomes the current selection, through the edit actions' select item action.
        /// </summary>
        private void TreeSelectionChanged(object sender, Divelements.SandGrid.SelectionChangedEventArgs e)
        {
            object chosen = m_Tree.GetRowNode(m_Tree.SelectedElements.OfType<GridRow>().FirstOrDefault())?.Tag;
            ActionBase selectItem = ApplicationBase.Instance.ActionManager.Find("Cyvovo.Core.UI.EditActions.SelectItem");
            if (chosen != null && !(chosen is QuadriModel) && selectItem != null && selectItem.IsAllowedToRun(chosen))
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
