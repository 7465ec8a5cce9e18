using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Lists the reservations of other worksets that hold tasks of the model the user asked for: who holds each and
    /// which tasks.
    /// </summary>
    public class ShowConflictingLocksDialog : Form
    {
        private readonly ListView m_List;

        public ShowConflictingLocksDialog()
        {
            Text = "Reserved by others";
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 260);

            m_List = new ListView
            {
                View = View.Details,
                FullRowSelect = true,
                Location = new Point(12, 12),
                Size = new Size(456, 200),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
            };
            m_List.Columns.Add("Reserved by", 140);
            m_List.Columns.Add("Tasks", 300);
            var closeButton = new Button { Text = "Close", DialogResult = DialogResult.OK, Location = new Point(393, 225), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { m_List, closeButton });
            AcceptButton = closeButton;
        }

        /// <summary>
        /// Shows the reservations; their tasks by the model's names for them (by number when the model has none).
        /// </summary>
        public void Init(QuadriModel quadriModel, List<LockWrapper> conflictingLocks)
        {
            var taskNames = new Dictionary<int, string>();
            quadriModel.TaskRoot.ForEachTaskDefinition(taskDef => taskNames[taskDef.TaskTypeID] = taskDef.Name);
            m_List.Items.Clear();
            foreach (LockWrapper lockWrapper in conflictingLocks)
            {
                var item = new ListViewItem(lockWrapper.UserName);
                item.SubItems.Add(string.Join(", ", lockWrapper.FeatureTypes.Where(held => held.LockType == LockTypeEnum.Task)
                    .Select(held => taskNames.ContainsKey(held.Id) ? taskNames[held.Id] : held.Id.ToString())));
                m_List.Items.Add(item);
            }
        }
    }
}
