using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// Asks whether the selected tasks are to be deleted (Yes/No), with what is deleted and, where
    /// the tasks made objects, whether those objects go with them.
    /// </summary>
    public class DeleteTaskForm : Form
    {
        private readonly CheckBox m_DeleteResultCheckBox;
        private readonly bool m_ResultOffered;

        /// <summary>
        /// Asks about several tasks.
        /// </summary>
        /// <param name="title">The window title.</param>
        /// <param name="message">The question.</param>
        /// <param name="anyResult">Whether any of the tasks made objects.</param>
        /// <param name="resultMayBeDeleted">Whether those objects may be deleted with the tasks (none
        /// of them is also input of a task).</param>
        public DeleteTaskForm(string title, string message, bool anyResult, bool resultMayBeDeleted)
            : this(title, message, null, null, anyResult, resultMayBeDeleted)
        {
        }

        /// <summary>
        /// Asks about one task.
        /// </summary>
        /// <param name="title">The window title.</param>
        /// <param name="message">The question.</param>
        /// <param name="infoText">What the task is: its name, type and when it was last changed.</param>
        /// <param name="icon">The icon of the task's type; may be null.</param>
        /// <param name="anyResult">Whether the task made objects.</param>
        /// <param name="resultMayBeDeleted">Whether those objects may be deleted with the task (none
        /// of them is also input of a task).</param>
        public DeleteTaskForm(string title, string message, string infoText, Image icon, bool anyResult, bool resultMayBeDeleted)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
            layout.Controls.Add(new Label { Text = message, AutoSize = true, MaximumSize = new Size(420, 0) });
            if (!string.IsNullOrEmpty(infoText))
            {
                var info = new Label { Text = infoText, AutoSize = true, MaximumSize = new Size(420, 0), Image = icon, ImageAlign = ContentAlignment.MiddleLeft };
                if (icon != null)
                {
                    info.Padding = new Padding(icon.Width + 4, 0, 0, 0);
                }
                layout.Controls.Add(info);
            }

            m_ResultOffered = anyResult && resultMayBeDeleted;
            m_DeleteResultCheckBox = new CheckBox
            {
                Text = "Also delete the objects the task made",
                AutoSize = true,
                Visible = m_ResultOffered
            };
            layout.Controls.Add(m_DeleteResultCheckBox);

            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom };
            var noButton = new Button { Text = "No", DialogResult = DialogResult.No };
            var yesButton = new Button { Text = "Yes", DialogResult = DialogResult.Yes };
            buttons.Controls.Add(noButton);
            buttons.Controls.Add(yesButton);
            layout.Controls.Add(buttons);
            Controls.Add(layout);

            AcceptButton = yesButton;
            CancelButton = noButton;
        }

        /// <summary>
        /// Whether the objects the tasks made are to be deleted with them.
        /// </summary>
        public bool DeleteResultChecked => m_ResultOffered && m_DeleteResultCheckBox.Checked;
    }
}
