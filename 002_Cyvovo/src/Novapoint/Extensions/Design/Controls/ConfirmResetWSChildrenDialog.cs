using System.Windows.Forms;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    /// <summary>
    /// Asks before the child tasks of a water and sewer task get the parent's input again: it lists the
    /// tasks and lets the user keep their calculation basis or their illustration objects.
    /// </summary>
    public class ConfirmResetWSChildrenDialog : Form
    {
        /// <summary>
        /// What is reset, and in which tasks; the dialog writes back what the user leaves checked.
        /// </summary>
        public class ExecuteArgs
        {
            public bool ResetCalcBasis { get; set; }

            public bool ResetIllustrationObjects { get; set; }

            public QuadriTaskDefinition[] TaskList { get; set; }
        }

        private readonly CheckBox m_CalcBasisCheckBox;
        private readonly CheckBox m_IllustrationObjectsCheckBox;

        private ConfirmResetWSChildrenDialog(ExecuteArgs args)
        {
            Text = Properties.Resources.ResetTrenchInputText;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(360, 280);

            var tasks = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.None };
            foreach (QuadriTaskDefinition task in args.TaskList ?? new QuadriTaskDefinition[0])
                tasks.Items.Add(task.Name);

            m_CalcBasisCheckBox = new CheckBox { Text = "Reset calculation basis", Checked = args.ResetCalcBasis, AutoSize = true };
            m_IllustrationObjectsCheckBox = new CheckBox { Text = "Reset illustration objects", Checked = args.ResetIllustrationObjects, AutoSize = true };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            okButton.Enabled = tasks.Items.Count > 0;

            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            bottom.Controls.Add(m_CalcBasisCheckBox);
            bottom.Controls.Add(m_IllustrationObjectsCheckBox);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            bottom.Controls.Add(buttons);

            Controls.Add(tasks);
            Controls.Add(new Label { Text = "The input of these tasks is reset:", Dock = DockStyle.Top, AutoSize = true });
            Controls.Add(bottom);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Shows the dialog; true when the user confirms with something to reset. The reset flags of
        /// <paramref name="args"/> then hold the user's choice.
        /// </summary>
        public static bool Execute(IWin32Window owner, ExecuteArgs args)
        {
            using (var dialog = new ConfirmResetWSChildrenDialog(args))
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return false;
                args.ResetCalcBasis = dialog.m_CalcBasisCheckBox.Checked;
                args.ResetIllustrationObjects = dialog.m_IllustrationObjectsCheckBox.Checked;
                return args.ResetCalcBasis || args.ResetIllustrationObjects;
            }
        }
    }
}
