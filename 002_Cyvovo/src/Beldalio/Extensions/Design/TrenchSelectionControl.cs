/*
 * Lists a TrenchSelectionOptions' AllTrenches in a checked list and, on OK, copies the checked
 * ones into its Selection. The ItemCheck handler keeps OK enabled only while at least one item
 * would stay checked.
 */
using System;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.Extensions.Design
{
    /// <summary>
    /// Dialog that lists the trenches of a water and sewer task, all checked at first; OK puts the checked
    /// ones in the options' selection (OK is enabled while one is checked).
    /// </summary>
    public class TrenchSelectionControl : Form
    {
        private readonly TrenchSelectionOptions m_Options;
        private readonly CheckedListBox m_TrenchList;
        private readonly Button m_OkButton;

        public TrenchSelectionControl(TrenchSelectionOptions options)
        {
            m_Options = options;
            Text = "Select Trenches";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ClientSize = new System.Drawing.Size(320, 300);

            m_TrenchList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            // Items are added checked before the ItemCheck handler is attached, so filling the
            // list does not run it.
            foreach (TrenchTask trench in options.AllTrenches)
                m_TrenchList.Items.Add(trench, true);
            // ItemCheck fires before the state changes, so the count is adjusted by the new value:
            // unchecking the only checked item gives 1 - 1 = 0 and disables OK.
            m_TrenchList.ItemCheck += (sender, e) =>
                m_OkButton.Enabled = m_TrenchList.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1) > 0;

            m_OkButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = options.AllTrenches.Count > 0 };
            m_OkButton.Click += OkButton_Click;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(m_OkButton);

            Controls.Add(m_TrenchList);
            Controls.Add(buttons);
            AcceptButton = m_OkButton;
            CancelButton = cancelButton;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Clearing first replaces any earlier selection instead of adding to it. The checked
            // trenches go in list order, and Cancel leaves Selection as it was.
            m_Options.Selection.Clear();
            foreach (TrenchTask trench in m_TrenchList.CheckedItems)
                m_Options.Selection.Add(trench);
        }
    }
}
