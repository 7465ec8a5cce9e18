using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Base of the task settings dialogs: page buttons on the left, the page of the pressed button
    /// on the right, and "Save to task" and "Cancel" below. Derived dialogs add a button to
    /// TaskSettingButtons and its page (made by CreatePage or AddPage) to TaskSettingPages, in the
    /// same order, and save their pages in SavetoTask.
    /// </summary>
    public class TaskSettingDialogBase : Form
    {
        protected SplitContainer splitContainer1;
        protected TaskSettingButtonPanel ButtonPanel;
        protected Button m_buttonSavetoTask;
        protected Button m_buttonCancel;

        public TaskSettingDialogBase()
        {
            splitContainer1 = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            ButtonPanel = new TaskSettingButtonPanel { Dock = DockStyle.Fill };
            splitContainer1.Panel1.Controls.Add(ButtonPanel);

            m_buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            m_buttonSavetoTask = new Button { Text = "Save to task", AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            m_buttonSavetoTask.Click += (sender, e) => SavetoTask();

            Padding = new Padding(0, 0, 0, 40);
            Controls.Add(splitContainer1);
            Controls.Add(m_buttonSavetoTask);
            Controls.Add(m_buttonCancel);
            // The page list is as wide as in the dialogs whose resources set it (180), so that a
            // dialog whose resources leave it out shows its pages' names too.
            splitContainer1.SplitterDistance = 180;
            CancelButton = m_buttonCancel;
            StartPosition = FormStartPosition.CenterParent;

            TaskSettingButtons = new TaskSettingButtonCollection(ButtonPanel);
            TaskSettingPages = new List<Control>();
        }

        /// <summary>
        /// The page buttons; a button added here is shown in the button panel.
        /// </summary>
        public Collection<TaskSettingButton> TaskSettingButtons { get; private set; }

        /// <summary>
        /// The pages, in the order of their buttons.
        /// </summary>
        public List<Control> TaskSettingPages { get; private set; }

        /// <summary>
        /// Makes the page of a button: its title above the given control. The page is hidden
        /// until SwitchToPage shows it.
        /// </summary>
        protected Control CreatePage(TaskSettingButton button, string title, Control content)
        {
            var page = new Panel { Dock = DockStyle.Fill, Visible = false, Tag = button };
            var heading = new Label { Text = title, Dock = DockStyle.Top, Height = 28, Font = new Font(Font.FontFamily, Font.Size * 1.25f, FontStyle.Bold) };
            content.Dock = DockStyle.Fill;
            page.Controls.Add(content);
            page.Controls.Add(heading);
            splitContainer1.Panel2.Controls.Add(page);
            return page;
        }

        protected Control AddPage(TaskSettingButton button, string title, Control content)
        {
            return CreatePage(button, title, content);
        }

        /// <summary>
        /// Shows the page at the index and marks its button; the other pages are hidden.
        /// </summary>
        protected void SwitchToPage(int index)
        {
            for (int i = 0; i < TaskSettingPages.Count; i++)
            {
                TaskSettingPages[i].Visible = i == index;
                if (i < TaskSettingButtons.Count)
                    TaskSettingButtons[i].BackColor = i == index ? SystemColors.Highlight : SystemColors.Control;
            }
        }

        /// <summary>
        /// Keeps "Save to task" and "Cancel" in the bottom right corner, below the pages.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int top = ClientSize.Height - Padding.Bottom + (Padding.Bottom - m_buttonCancel.Height) / 2;
            m_buttonCancel.Location = new Point(ClientSize.Width - m_buttonCancel.Width - 8, top);
            m_buttonSavetoTask.Location = new Point(m_buttonCancel.Left - m_buttonSavetoTask.Width - 8, top);
        }

        /// <summary>
        /// Called by "Save to task". Derived dialogs write their pages to the task here.
        /// </summary>
        public virtual void SavetoTask()
        {
        }

        /// <summary>
        /// Fits the page buttons to the width of their panel and lays them out again (after buttons were added,
        /// shown or hidden).
        /// </summary>
        protected void UpdateButtonPanel()
        {
            foreach (TaskSettingButton button in TaskSettingButtons)
            {
                button.Width = ButtonPanel.Width - 8;
            }
            ButtonPanel.PerformLayout();
        }

        private class TaskSettingButtonCollection : Collection<TaskSettingButton>
        {
            private readonly TaskSettingButtonPanel m_Panel;

            public TaskSettingButtonCollection(TaskSettingButtonPanel panel)
            {
                m_Panel = panel;
            }

            protected override void InsertItem(int index, TaskSettingButton item)
            {
                base.InsertItem(index, item);
                item.Width = m_Panel.Width - 8;
                m_Panel.Controls.Add(item);
                m_Panel.Controls.SetChildIndex(item, index);
            }
        }
    }
}
