using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Lists the server connections a project can be added from; a connection added, edited or removed meanwhile is
    /// shown when the explorer is made again (<see cref="InitExplorer"/>).
    /// </summary>
    public class AddQuadriCloudProject : Form
    {
        private readonly TreeView m_Explorer = new TreeView { Dock = DockStyle.Fill };

        public AddQuadriCloudProject()
        {
            Text = "Add project";
            ClientSize = new Size(400, 360);
            Controls.Add(m_Explorer);
            InitExplorer();
        }

        /// <summary>Makes the explorer again from the server connections there are now, with each one's models.</summary>
        public void InitExplorer()
        {
            m_Explorer.BeginUpdate();
            m_Explorer.Nodes.Clear();
            foreach (ServerEntity entity in ServerModelManager.Instance.ServerEntities)
            {
                TreeNode node = m_Explorer.Nodes.Add(entity.Name);
                node.Tag = entity;
                foreach (ServerModel model in entity.ServerModels)
                {
                    node.Nodes.Add(model.ModelName).Tag = model;
                }
            }
            m_Explorer.EndUpdate();
        }
    }
}
