using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// Chooses the spreadsheets a feature catalogue is generated from, and shows the owner and producer the
    /// catalogue is made for.
    /// </summary>
    public class CreateFeatureCatalogueUserControl : UserControl
    {
        private readonly Label m_OwnerLabel;
        private readonly Label m_ProducerLabel;
        private readonly ListBox m_FileList;
        private readonly Button m_AddButton;
        private readonly Button m_RemoveButton;

        public CreateFeatureCatalogueUserControl()
        {
            m_OwnerLabel = new Label { Dock = DockStyle.Top, Height = 20 };
            m_ProducerLabel = new Label { Dock = DockStyle.Top, Height = 20 };
            m_FileList = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, HorizontalScrollbar = true };
            m_AddButton = new Button { Text = "Add...", Dock = DockStyle.Top };
            m_RemoveButton = new Button { Text = "Remove", Dock = DockStyle.Top };
            m_AddButton.Click += AddButtonClick;
            m_RemoveButton.Click += RemoveButtonClick;

            Panel buttons = new Panel { Dock = DockStyle.Right, Width = 90, Padding = new Padding(6, 0, 0, 0) };
            buttons.Controls.Add(m_RemoveButton);
            buttons.Controls.Add(m_AddButton);

            Controls.Add(m_FileList);
            Controls.Add(buttons);
            Controls.Add(m_ProducerLabel);
            Controls.Add(m_OwnerLabel);
            SetOwnerAndProducer(null, null);
        }

        /// <summary>
        /// The spreadsheets chosen, in the order they were added.
        /// </summary>
        public List<string> FcFileName
        {
            get
            {
                List<string> fileNames = new List<string>();
                foreach (object item in m_FileList.Items)
                {
                    fileNames.Add((string)item);
                }
                return fileNames;
            }
        }

        /// <summary>
        /// Shows the owner and producer of the catalogue to generate.
        /// </summary>
        public void SetOwnerAndProducer(string owner, string producer)
        {
            m_OwnerLabel.Text = "Owner: " + (owner ?? string.Empty);
            m_ProducerLabel.Text = "Producer: " + (producer ?? string.Empty);
        }

        private void AddButtonClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Excel files (*.xlsx;*.xls)|*.xlsx;*.xls|All files (*.*)|*.*";
                dialog.Multiselect = true;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                foreach (string fileName in dialog.FileNames)
                {
                    if (!m_FileList.Items.Contains(fileName))
                    {
                        m_FileList.Items.Add(fileName);
                    }
                }
            }
        }

        private void RemoveButtonClick(object sender, EventArgs e)
        {
            List<object> selected = new List<object>();
            foreach (object item in m_FileList.SelectedItems)
            {
                selected.Add(item);
            }
            foreach (object item in selected)
            {
                m_FileList.Items.Remove(item);
            }
        }
    }
}
