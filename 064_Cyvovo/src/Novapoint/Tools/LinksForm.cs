using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Dialog of the link connector's Set Link button: adds, edits and removes the links (file paths or
    /// addresses) to be added to the selected features. The list it was given is left as it was;
    /// <see cref="Links"/> holds the edited list.
    /// </summary>
    public class LinksForm : Form
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ListBox m_LinksList = new ListBox { Name = "m_LinksList", Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly TextBox m_LinkText = new TextBox { Name = "m_LinkText", Dock = DockStyle.Top };

        public LinksForm(List<string> links)
        {
            Text = RibbonResources.Links;
            ClientSize = new System.Drawing.Size(420, 300);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            m_LinksList.Items.AddRange((links ?? new List<string>()).Cast<object>().ToArray());
            m_LinksList.SelectedIndexChanged += (sender, e) => m_LinkText.Text = m_LinksList.SelectedItem as string ?? m_LinkText.Text;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, Width = 90 };
            buttons.Controls.Add(MakeButton("m_AddButton", "Add", (sender, e) => AddLink()));
            buttons.Controls.Add(MakeButton("m_EditButton", "Edit", (sender, e) => EditLink()));
            buttons.Controls.Add(MakeButton("m_RemoveButton", "Remove", (sender, e) => RemoveLink()));
            Button ok = MakeButton("m_OkButton", "OK", null);
            ok.DialogResult = DialogResult.OK;
            Button cancel = MakeButton("m_CancelButton", "Cancel", null);
            cancel.DialogResult = DialogResult.Cancel;
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.Add(m_LinksList);
            Controls.Add(m_LinkText);
            Controls.Add(buttons);
        }

        /// <summary>The links as edited.</summary>
        public List<string> Links => m_LinksList.Items.Cast<string>().ToList();

        private static Button MakeButton(string name, string text, EventHandler click)
        {
            var button = new Button { Name = name, Text = text, Width = 80 };
            if (click != null)
            {
                button.Click += click;
            }
            return button;
        }

        /// <summary>Adds the link typed in at the end of the list; an empty text adds nothing.</summary>
        private void AddLink()
        {
            string link = m_LinkText.Text.Trim();
            if (link.Length == 0)
            {
                return;
            }
            m_LinksList.SelectedIndex = m_LinksList.Items.Add(link);
            m_Log.DebugFormat("Link '{0}' added", link);
        }

        /// <summary>Replaces the selected link by the link typed in.</summary>
        private void EditLink()
        {
            string link = m_LinkText.Text.Trim();
            int index = m_LinksList.SelectedIndex;
            if (index < 0 || link.Length == 0)
            {
                return;
            }
            m_LinksList.Items[index] = link;
        }

        /// <summary>Removes the selected link.</summary>
        private void RemoveLink()
        {
            int index = m_LinksList.SelectedIndex;
            if (index >= 0)
            {
                m_LinksList.Items.RemoveAt(index);
            }
        }
    }
}
