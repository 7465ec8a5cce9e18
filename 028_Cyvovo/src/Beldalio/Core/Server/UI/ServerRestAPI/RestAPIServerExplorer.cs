/*
 * Shows a model server's content as a tree that is built on demand, with the selected node's
 * properties listed beside it. Each node's Tag holds the server object it shows, and that object
 * decides both what expanding the node loads and which properties are listed. The tree starts with
 * one node per model. Each model node carries a placeholder child, so it can be expanded before
 * anything is loaded. The first expansion swaps the placeholder for data from m_Preview: a model
 * loads its projects, and a project loads its task types with their tasks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.Core.Server.UI.ServerRestAPI
{
    /// <summary>
    /// Previews what a model server offers through its REST service: its models, each model's projects and each
    /// project's task types with their tasks, loaded from the server when a node is first expanded. The properties
    /// of the task type or task selected are listed beside the tree.
    /// </summary>
    public class RestAPIServerExplorer : Form
    {
        private readonly RestAPIServerPreview m_Preview;
        private readonly TreeView m_TreeView;
        private readonly ListView m_PropertiesListView;
        private readonly Label m_StatusLabel;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="preview">The REST service the models came from, which loads the rest on demand</param>
        /// <param name="models">The server's models</param>
        public RestAPIServerExplorer(RestAPIServerPreview preview, List<RestAPIServerModel> models)
        {
            m_Preview = preview;
            Text = "Server preview";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(700, 450);

            // Keeps the selected node highlighted while focus is in the property list, so the user
            // can see which node the list belongs to.
            m_TreeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            m_TreeView.BeforeExpand += TreeViewBeforeExpand;
            m_TreeView.AfterSelect += TreeViewAfterSelect;
            m_PropertiesListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            m_PropertiesListView.Columns.Add("Property", 180);
            m_PropertiesListView.Columns.Add("Value", 200);
            m_StatusLabel = new Label { Dock = DockStyle.Bottom, Height = 20 };
            var splitContainer = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 300 };
            splitContainer.Panel1.Controls.Add(m_TreeView);
            splitContainer.Panel2.Controls.Add(m_PropertiesListView);
            Controls.Add(splitContainer);
            // The label is added last, so it is docked first and takes the bottom strip; the split
            // container then fills the space that remains.
            Controls.Add(m_StatusLabel);

            foreach (RestAPIServerModel model in models)
            {
                m_TreeView.Nodes.Add(NewNode(model.ToString(), model, true));
            }
        }

        private static TreeNode NewNode(string text, object tag, bool hasChildren)
        {
            var node = new TreeNode(text) { Tag = tag };
            // Only model and project nodes get a placeholder. Task type and task nodes are built
            // complete and never load anything on expand.
            if (hasChildren)
            {
                // A placeholder, so the node can be expanded; its children are loaded then.
                node.Nodes.Add(new TreeNode());
            }
            return node;
        }

        private void TreeViewBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNode node = e.Node;
            // Only a lone child with a null Tag counts as the placeholder. Nodes that are already
            // loaded are skipped, and so is a node whose load returned nothing: it is left with
            // zero children and is not reloaded.
            if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
            {
                return;
            }
            node.Nodes.Clear();

            var model = node.Tag as RestAPIServerModel;
            if (model != null)
            {
                // A null result is treated as no projects. Projects are added in OrderNumber
                // order.
                List<RestAPIServerProject> projects = m_Preview.LoadProjects(model) ?? new List<RestAPIServerProject>();
                foreach (RestAPIServerProject project in projects.OrderBy(p => p.OrderNumber))
                {
                    node.Nodes.Add(NewNode(project.Name, project, true));
                }
                return;
            }

            var serverProject = node.Tag as RestAPIServerProject;
            if (serverProject != null)
            {
                List<RestAPIServerTaskType> taskTypes = m_Preview.LoadTaskTypes(serverProject.Model, serverProject, true) ?? new List<RestAPIServerTaskType>();
                AddTaskTypes(node, taskTypes);
                // The load time is shown only when the project reports one, for example "Roads: 12
                // task types read in 340 ms".
                if (serverProject.LoadedTime.HasValue)
                {
                    m_StatusLabel.Text = string.Format("{0}: {1} task types read in {2} ms", serverProject.Name, taskTypes.Count, serverProject.LoadedTime.Value);
                }
            }
        }

        /// <summary>
        /// Builds the whole task type subtree at once by recursion. Under each task type, its child
        /// task types come first and then its tasks, each group sorted by OrderNumber. Null child
        /// or task lists are treated as empty.
        /// </summary>
        private static void AddTaskTypes(TreeNode parent, IEnumerable<RestAPIServerTaskType> taskTypes)
        {
            foreach (RestAPIServerTaskType taskType in taskTypes.OrderBy(t => t.OrderNumber))
            {
                TreeNode node = NewNode(taskType.Name, taskType, false);
                parent.Nodes.Add(node);
                AddTaskTypes(node, taskType.Children ?? new RestAPIServerTaskType[0]);
                foreach (RestAPIServerTask task in (taskType.Tasks ?? new RestAPIServerTask[0]).OrderBy(t => t.OrderNumber))
                {
                    node.Nodes.Add(NewNode(task.Name, task, false));
                }
            }
        }

        private void TreeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            // The list is cleared first, so a node whose Tag is neither a model nor a task item
            // leaves it empty.
            m_PropertiesListView.Items.Clear();
            var model = e.Node.Tag as RestAPIServerModel;
            if (model != null)
            {
                AddProperty("Schema", model.Schema);
                AddProperty("Description", model.Description);
                AddProperty("Model version", model.ModelVersionUsed);
                AddProperty("Made available", model.IsMadeAvailable.ToString());
                return;
            }

            var item = e.Node.Tag as RestAPIServerTaskBase;
            if (item == null)
            {
                return;
            }
            AddProperty("Type", item.TypeOfTask);
            AddProperty("Description", item.Desc);
            var task = item as RestAPIServerTask;
            if (task != null)
            {
                // Only tasks have a definition time; task types skip this row. The item's own
                // properties follow in their stored order.
                AddProperty("Defined", task.TimeOfDefinition);
            }
            foreach (RestAPIServerTaskTypeProperty property in item.Properties ?? new RestAPIServerTaskTypeProperty[0])
            {
                AddProperty(property.Name, property.GetValue());
            }
        }

        private void AddProperty(string name, string value)
        {
            // A null value is shown as an empty cell.
            m_PropertiesListView.Items.Add(new ListViewItem(new[] { name, value ?? string.Empty }));
        }
    }
}
