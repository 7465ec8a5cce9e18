/*
 * Shows a modal list of templates, grouped by category, and returns the one the user confirms. The
 * static SelectTemplate builds the dialog, shows it and reads SelectedTemplate back before the
 * dialog is disposed. The OK button is enabled only while exactly one item is selected, and
 * activating an item confirms the dialog as OK does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Cyvovo.Core.Templates
{
    /// <summary>
    /// Lets the user pick one template from a list grouped by category; the text below the list
    /// tells what confirming does.
    /// </summary>
    public class SelectTemplateDialog : Form
    {
        private readonly ListView m_List = new ListView();

        /// <summary>
        /// Private, so SelectTemplate is the only way in, and it never passes a null template list.
        /// </summary>
        private SelectTemplateDialog(string caption, string doneOnConfirm, IEnumerable<Tuple<Template, TemplateCategory>> templates)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            Width = 420;
            Height = 360;

            m_List.Dock = DockStyle.Fill;
            m_List.View = View.Details;
            m_List.FullRowSelect = true;
            m_List.MultiSelect = false;
            m_List.HideSelection = false;
            m_List.HeaderStyle = ColumnHeaderStyle.None;
            m_List.Columns.Add(string.Empty, 380);
            foreach (var pair in templates)
            {
                // A template with no category goes into a group with an empty header, so all such
                // templates share one group.
                string categoryName = pair.Item2 == null ? string.Empty : pair.Item2.Name;
                // Groups are matched by header text, so two categories with the same name merge
                // into one group.
                ListViewGroup group = m_List.Groups.Cast<ListViewGroup>().FirstOrDefault(g => g.Header == categoryName);
                if (group == null)
                {
                    group = new ListViewGroup(categoryName);
                    m_List.Groups.Add(group);
                }
                // The Tag keeps the Template itself so that SelectedTemplate can return it without
                // looking it up again.
                m_List.Items.Add(new ListViewItem(pair.Item1.Name, group) { Tag = pair.Item1, ToolTipText = pair.Item1.Description });
            }

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false, Anchor = AnchorStyles.Right };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right };
            // This keeps the OK button in step with SelectedTemplate, which also requires exactly
            // one selected item.
            m_List.SelectedIndexChanged += (s, e) => okButton.Enabled = m_List.SelectedItems.Count == 1;
            // On a modal form, setting DialogResult closes it, so a double-click or Enter on an
            // item confirms at once.
            m_List.ItemActivate += (s, e) => { DialogResult = DialogResult.OK; };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            var note = new Label { Dock = DockStyle.Bottom, AutoSize = true, Text = doneOnConfirm ?? string.Empty, Padding = new Padding(3) };

            // Docked controls added later are laid out first, so the buttons take the very bottom,
            // the note sits above them and the list fills the rest.
            Controls.Add(m_List);
            Controls.Add(note);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The template the user picked; null while none is selected.
        /// </summary>
        public Template SelectedTemplate
        {
            get { return m_List.SelectedItems.Count == 1 ? m_List.SelectedItems[0].Tag as Template : null; }
        }

        /// <summary>
        /// Shows the templates (each with its category) and returns true when the user confirmed
        /// one of them.
        /// </summary>
        public static bool SelectTemplate(string caption, string doneOnConfirm, IEnumerable<Tuple<Template, TemplateCategory>> templates, out Template selectedTemplate)
        {
            using (var dialog = new SelectTemplateDialog(caption, doneOnConfirm, templates ?? Enumerable.Empty<Tuple<Template, TemplateCategory>>()))
            {
                // The selection is read before the using block disposes the dialog; a cancel
                // yields null.
                selectedTemplate = dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedTemplate : null;
                return selectedTemplate != null;
            }
        }
    }
}
