using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PriveLiaClassLibrary.PointCloudImport;
using FileScriptPair = structure.FileScriptPair;

namespace PriveLiaClassLibrary.Controls
{
    /// <summary>
    /// The point files a scanner data set is read from, each with the format script that reads it:
    /// files are added and removed, the script of the selected file is picked from the format
    /// manager's scripts. A file that does not exist is shown in the missing file colour.
    /// </summary>
    public class MultiplePointFilesControl : UserControl
    {
        private readonly ListView m_list = new ListView();
        private readonly ComboBox m_cmbScript = new ComboBox();
        private readonly Button m_btnAdd = new Button();
        private readonly Button m_btnRemove = new Button();
        private readonly FileScriptPairCollection m_map = new FileScriptPairCollection();
        private FormatCommandManager m_formatManager;
        private Color m_missingFileColor = Color.Red;

        /// <summary>
        /// Raised when the user adds or removes a file or changes a file's script.
        /// </summary>
        public event EventHandler Changed;

        public MultiplePointFilesControl()
        {
            m_list.View = View.Details;
            m_list.FullRowSelect = true;
            m_list.HideSelection = false;
            m_list.Columns.Add("File", 300);
            m_list.Columns.Add("Script", 150);
            m_list.Dock = DockStyle.Fill;
            m_list.SelectedIndexChanged += delegate { ShowSelectedScript(); };
            m_cmbScript.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cmbScript.Dock = DockStyle.Bottom;
            m_cmbScript.SelectionChangeCommitted += delegate { SetSelectedScript(); };
            m_btnAdd.Text = "Add...";
            m_btnAdd.Dock = DockStyle.Bottom;
            m_btnAdd.Click += delegate { AddFiles(); };
            m_btnRemove.Text = "Remove";
            m_btnRemove.Dock = DockStyle.Bottom;
            m_btnRemove.Click += delegate { RemoveSelectedFiles(); };
            Controls.Add(m_list);
            Controls.Add(m_cmbScript);
            Controls.Add(m_btnRemove);
            Controls.Add(m_btnAdd);
        }

        /// <summary>
        /// The files with their scripts, in the order shown.
        /// </summary>
        public FileScriptPairCollection FilenameScriptMap
        {
            get { return m_map; }
        }

        public Color MissingFileColor
        {
            get { return m_missingFileColor; }
            set { m_missingFileColor = value; UpdateFilesInUI(); }
        }

        /// <summary>
        /// Where the format scripts offered for the files come from.
        /// </summary>
        public FormatCommandManager FormatManager
        {
            get { return m_formatManager; }
            set
            {
                m_formatManager = value;
                m_cmbScript.Items.Clear();
                if (m_formatManager != null)
                    foreach (FormatScript script in m_formatManager.Scripts)
                        m_cmbScript.Items.Add(script.Name);
            }
        }

        /// <summary>
        /// Shows the files and scripts of the map again.
        /// </summary>
        public void UpdateFilesInUI()
        {
            m_list.BeginUpdate();
            m_list.Items.Clear();
            foreach (FileScriptPair pair in m_map)
            {
                ListViewItem item = new ListViewItem(new string[] { pair.FileName, pair.ScriptName });
                if (!File.Exists(pair.FileName))
                    item.ForeColor = m_missingFileColor;
                m_list.Items.Add(item);
            }
            m_list.EndUpdate();
        }

        private void AddFiles()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                foreach (string fileName in dialog.FileNames)
                {
                    FileScriptPair pair = new FileScriptPair();
                    pair.FileName = fileName;
                    pair.ScriptName = m_cmbScript.Items.Count > 0 ? (string)m_cmbScript.Items[0] : "";
                    m_map.Add(pair);
                }
            }
            UpdateFilesInUI();
            OnChanged();
        }

        private void RemoveSelectedFiles()
        {
            for (int i = m_list.SelectedIndices.Count - 1; i >= 0; i--)
                m_map.RemoveAt(m_list.SelectedIndices[i]);
            UpdateFilesInUI();
            OnChanged();
        }

        private void ShowSelectedScript()
        {
            if (m_list.SelectedIndices.Count == 1)
                m_cmbScript.SelectedItem = m_map[m_list.SelectedIndices[0]].ScriptName;
        }

        private void SetSelectedScript()
        {
            foreach (int index in m_list.SelectedIndices)
                m_map[index].ScriptName = (string)m_cmbScript.SelectedItem;
            UpdateFilesInUI();
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
