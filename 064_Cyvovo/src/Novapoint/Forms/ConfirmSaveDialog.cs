using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Model;
using Binder = Cyvovo.Novapoint.Core.Binder;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// Asks whether the changes of the binder's models are saved before the binder is closed: Yes saves them, No
    /// closes without saving, Cancel keeps the binder open.
    /// </summary>
    public class ConfirmSaveDialog : Form
    {
        private readonly Label m_MessageLabel = new Label { AutoSize = true, MaximumSize = new System.Drawing.Size(480, 0) };
        private readonly ListBox m_ModelsListBox = new ListBox { Width = 480, Height = 120 };
        private Binder m_CurrentBinder;

        public ConfirmSaveDialog()
        {
            Text = "Save Changes";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            var yesButton = new Button { Text = "Save", DialogResult = DialogResult.Yes };
            var noButton = new Button { Text = "Don't Save", DialogResult = DialogResult.No, AutoSize = true };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 1, Dock = DockStyle.Fill };
            layout.Controls.Add(m_MessageLabel);
            layout.Controls.Add(m_ModelsListBox);
            layout.Controls.Add(new FlowLayoutPanel { AutoSize = true, Controls = { yesButton, noButton, cancelButton } });
            Controls.Add(layout);
            AcceptButton = yesButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The binder being closed; its modified models are listed.
        /// </summary>
        public Binder CurrentBinder
        {
            get { return m_CurrentBinder; }
            set
            {
                m_CurrentBinder = value;
                m_MessageLabel.Text = value == null ? string.Empty : string.Format("Save the changes of '{0}' before it is closed?", value.Name);
                m_ModelsListBox.Items.Clear();
                if (value != null)
                {
                    m_ModelsListBox.Items.AddRange(value.Models.Where(model => model.Modified).Select(model => (object)model.Name).ToArray());
                }
            }
        }
    }
}
