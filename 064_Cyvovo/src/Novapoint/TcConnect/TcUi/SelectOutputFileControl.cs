using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.TcConnect.TcUi
{
    public class SelectOutputFileControl : SelectFileControlBase
    {
        private bool m_UseDescription;
        private readonly int m_Dpi;
        private System.ComponentModel.IContainer components;
        private Label m_DescriptionLabel;
        private TextBox m_EnterDescriptionTextBox;
        private Label m_FileNameLabel;
        private TextBox m_NewFileNameTextBox;
        private Button m_CancelButton;
        private Button m_SaveButton;
        private Panel m_Panel2ContentPanel;

        public SelectOutputFileControl(bool useDescription, ProjectRoot projectRoot, SelectFileViewModel viewModel, bool isFilesPreSelected = false)
        {
            m_ProjectRoot = projectRoot;
            m_Dpi = ApplicationBase.Instance.MainForm.DeviceDpi;
            InitializeComponent(m_Dpi);
            m_UseDescription = useDescription;
            m_ViewModel = viewModel;
            m_IsFilesPreSelected = false;
            m_FilesTableLayoutPanel.Padding = new Padding(3, 3, 3, 3);
            m_FilesTableLayoutPanel.Margin = new Padding(3, 3, 3, 3);
            m_FilesTableLayoutPanel.Visible = false;
            m_FilesTableLayoutPanel.BorderStyle = BorderStyle.FixedSingle;
            m_FilesTableLayoutPanel.Dock = DockStyle.Top;

            // With descriptions enabled, 340 pixels rather than 200 are kept below the file table
            // for the name and description fields.
            if (m_UseDescription)
            {
                m_TablePanel.Size = new Size(m_Panel2ContentPanel.Size.Width - 10, m_Panel2ContentPanel.Size.Height - 340);
            }
            else
            {
                m_TablePanel.Size = new Size(m_Panel2ContentPanel.Size.Width - 10, m_Panel2ContentPanel.Size.Height - 200);
            }

            // The input fields are placed just under the table, at DPI-scaled offsets from its
            // bottom edge.
            m_FileNameLabel.Location = new Point(10, m_TablePanel.Size.Height + ScaleHelper.ScaleValue(25, m_Dpi));
            m_NewFileNameTextBox.Location = new Point(10, m_TablePanel.Size.Height + ScaleHelper.ScaleValue(45, m_Dpi));

            m_DescriptionLabel.Location = new Point(10, m_TablePanel.Size.Height + ScaleHelper.ScaleValue(75, m_Dpi));
            m_EnterDescriptionTextBox.Location = new Point(10, m_TablePanel.Size.Height + ScaleHelper.ScaleValue(95, m_Dpi));

            m_NameLabel.MouseClick += m_NameLabel_MouseClick;
            m_SizeLabel.MouseClick += m_SizeLabel_MouseClick;
            m_LastUpdatedByLabel.MouseClick += m_LastUpdatedByLabel_MouseClick;
            m_lastUpdatedLabel.MouseClick += m_lastUpdatedLabel_MouseClick;

            // This is a second TextChanged handler on the same box; the one attached in
            // InitializeComponent updates the Save button.
            m_NewFileNameTextBox.TextChanged += NewFilenameTextBox_TextChanged;

            if (m_UseDescription)
            {
                // The Enter and Leave handlers are attached only when the description is in use,
                // since otherwise the box is hidden.
                m_EnterDescriptionTextBox.Enter += EnterDescriptionTextBox_Enter;
                m_EnterDescriptionTextBox.Leave += EnterDescriptionTextBox_Leave;
            }

            m_SortOrder = LastSortOrder.NameOrdered;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            m_SaveButton.Enabled = true;
            m_SaveButton.Text = Resources.SaveButtonText;
            m_CancelButton.Enabled = true;
            m_CancelButton.Text = Resources.Cancel;

            m_ProjectFolderTreeView.LoadTree(m_ProjectRoot);

            PrepareViewWithPreSelection();

            if (m_IsFilesPreSelected)
            {
                m_ProjectFolderTreeView.SetSelectedObject();
                m_ProjectRoot.DoNotifyChanges = true;
                m_ViewModel.DoNotifyChanges = true;
                m_IsFilesPreSelected = false;
            }
            else if (m_ProjectRoot.SelectedRootObject != null)
            {
                m_ProjectFolderTreeView.SetSelectedObject();
            }

            m_NameLabel.Text = Resources.Name;
            m_SizeLabel.Text = Resources.Size;
            m_SequenceLabel.Text = Resources.Version;
            m_LastUpdatedByLabel.Text = Resources.LastUpdatedBy;
            m_lastUpdatedLabel.Text = Resources.LastUpdated;

            m_FileNameLabel.Text = Resources.EnterFileName;
            if (m_UseDescription)
            {
                m_DescriptionLabel.Text = Resources.FileContentDescription;
            }
            else
            {
                m_DescriptionLabel.Visible = false;
                m_EnterDescriptionTextBox.Visible = false;
            }

            // These handlers are subscribed only after the initial tree selection, so anything
            // raised while that selection is made reaches none of them.
            m_ProjectFolderTreeView.SelectedRootObjectChanged += SelectedRootObject_PropertyChanged;
            m_ProjectFolderTreeView.SelectedChildObjectChanged += SelectedChildObject_PropertyChanged;
            m_ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            // This runs last so that the Save button reflects the name filled in from the
            // pre-selection. An empty name disables it.
            SetEnableSaveButton();
        }

        /// <summary>
        /// Setup view mode with the Selected file/path.
        /// </summary>
        private void PrepareViewWithPreSelection()
        {
            HandleFileListPropertyChanged();
            // Setting the name raises TextChanged, which overwrites the description with the bare
            // file name. The description must therefore be assigned after the name, or the view
            // model's description would be lost.
            m_NewFileNameTextBox.Text = Path.GetFileName(m_ViewModel.SelectedFile);
            m_EnterDescriptionTextBox.Text = m_ViewModel.FileDescription;
            // Panel2 is created hidden in InitializeComponent and first becomes visible here.
            splitContainer1.Panel2.Visible = true;
        }

        /// <summary>
        /// When selected folder change, notify to ViewModel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void SelectedRootObject_PropertyChanged(object sender, SelectedObjectEventArgs e)
        {
            m_ProjectRoot.SelectedRootObject = e.SelectedObject;
            // A cleared selection returns early and leaves the view model's current file list in
            // place.
            if (m_ProjectRoot.SelectedRootObject == null)
            {
                return;
            }

            // Removing the handler before adding it keeps exactly one subscription when the same
            // folder is selected more than once.
            m_ProjectRoot.SelectedRootObject.PropertyChanged -= RootFileList_PropertyChanged;
            m_ProjectRoot.SelectedRootObject.PropertyChanged += RootFileList_PropertyChanged;
            m_ViewModel.FileList = m_ProjectRoot.SelectedRootObject.FileList;
        }

        /// <summary>
        /// When selected sub folder change, notify to ViewModel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void SelectedChildObject_PropertyChanged(object sender, SelectedObjectEventArgs e)
        {
            m_ProjectRoot.SelectedChildObject = e.SelectedObject;
            if (m_ProjectRoot.SelectedChildObject == null)
            {
                return;
            }

            // Removing the handler before adding it keeps exactly one subscription when the same
            // subfolder is selected more than once.
            m_ProjectRoot.SelectedChildObject.PropertyChanged -= ChildFileList_PropertyChanged;
            m_ProjectRoot.SelectedChildObject.PropertyChanged += ChildFileList_PropertyChanged;
            m_ViewModel.FileList = m_ProjectRoot.SelectedChildObject.FileList;
        }

        /// <summary>
        /// When selected folder's FileList change, update view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void RootFileList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "RootFileList")
            {
                m_ViewModel.FileList = m_ProjectRoot.SelectedRootObject.FileList;
            }
        }

        /// <summary>
        /// When selected sub folder's FileList change, update view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void ChildFileList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ChildFileList")
            {
                m_ViewModel.FileList = m_ProjectRoot.SelectedChildObject.FileList;
            }
        }

        /// <summary>
        /// When Viewmodel change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FileList")
            {
                HandleFileListPropertyChanged();
            }
        }

        /// <summary>
        /// SelectFile Filter changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedFilter_PropertyChanged(object sender, EventArgs e)
        {
            HandleFileListPropertyChanged();
        }

        /// <summary>
        /// If Viewmodel notify filelist change, then refresh View
        /// </summary>
        private void HandleFileListPropertyChanged()
        {
            // Every refresh rebuilds the grid from scratch: Clear also removes the header labels,
            // so they are added again below, and the table stays hidden until at least one file
            // has been laid out.
            m_FilesTableLayoutPanel.Visible = false;
            m_FilesTableLayoutPanel.Controls.Clear();

            // The displayed list starts in the view model's order; the header-click handlers
            // reorder DisplayFileList only, never FileList.
            m_ViewModel.DisplayFileList = m_ViewModel.FileList;
            // A null or empty folder leaves the table hidden and returns early, so the name and
            // description fields keep their previous enabled state.
            if (m_ViewModel.DisplayFileList == null || !m_ViewModel.DisplayFileList.Any())
            {
                return;
            }

            // I choose TableLayoutPanel because I can easily change the layout from view to edit mode.
            // Layout(Grid style) of SelectFileForm and SaveAsFileForm are different. Now there is no way to change layout in current TableLayoutPanel.
            // So better to ADD/EDIT /DELETE controls at Run time instead of change layout of TableLayoutPanel.

            // Setup Head
            m_FilesTableLayoutPanel.Controls.Add(m_NameLabel, 0, 0);
            m_FilesTableLayoutPanel.Controls.Add(m_SequenceLabel, 1, 0);
            m_FilesTableLayoutPanel.Controls.Add(m_SizeLabel, 2, 0);
            m_FilesTableLayoutPanel.Controls.Add(m_lastUpdatedLabel, 3, 0);
            m_FilesTableLayoutPanel.Controls.Add(m_LastUpdatedByLabel, 4, 0);

            // Setup FileList;
            var rowCell = 1;
            // One font instance is shared by every cell label created in this refresh.
            var font = new Font("Segoe UI", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // Row 0 holds the headers, so file rows start at row 1, one row per file, five cells
            // per row. UpdateAndReOrderFilesTableLayoutPanel depends on exactly this layout.
            foreach (var item in m_ViewModel.DisplayFileList)
            {
                var fileLabel = new Label
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(3),
                    Padding = new Padding(3),
                    Text = item.Name,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Height = ScaleHelper.ScaleValue(29, m_Dpi),
                    Font = font
                };

                m_FilesTableLayoutPanel.Controls.Add(fileLabel, 0, rowCell);

                var sequenceLabel = new Label
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(3),
                    Padding = new Padding(3),
                    Text = item.Sequence.ToString(),
                    TextAlign = ContentAlignment.MiddleLeft,
                    Height = ScaleHelper.ScaleValue(29, m_Dpi),
                    Font = font
                };

                m_FilesTableLayoutPanel.Controls.Add(sequenceLabel, 1, rowCell);

                var sizeLabel = new Label
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(3),
                    Padding = new Padding(3),
                    Text = item.Size.ToString(),
                    TextAlign = ContentAlignment.MiddleLeft,
                    Height = ScaleHelper.ScaleValue(29, m_Dpi),
                    Font = font
                };

                m_FilesTableLayoutPanel.Controls.Add(sizeLabel, 2, rowCell);

                var lastUpdatedLabel = new Label
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(3),
                    Padding = new Padding(3),
                    Text = item.Modified.ToShortDateString() + " " + item.Modified.ToShortTimeString(),
                    TextAlign = ContentAlignment.MiddleLeft,
                    Height = ScaleHelper.ScaleValue(29, m_Dpi),
                    Font = font
                };

                m_FilesTableLayoutPanel.Controls.Add(lastUpdatedLabel, 3, rowCell);

                var lastUpdatedByLabel = new Label
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(3),
                    Padding = new Padding(3),
                    Text = item.ModifiedBy,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Height = ScaleHelper.ScaleValue(29, m_Dpi),
                    Font = font
                };

                m_FilesTableLayoutPanel.Controls.Add(lastUpdatedByLabel, 4, rowCell);

                rowCell++;
            }

            // The grid takes the scrollable host panel's size; the host is sized in the
            // constructor according to whether the description fields are shown.
            m_FilesTableLayoutPanel.Size = m_TablePanel.Size;

            // Only if FileList has file.
            if (m_ViewModel.DisplayFileList.Any())
            {
                m_FilesTableLayoutPanel.Visible = true;
                m_NewFileNameTextBox.Enabled = true;
                splitContainer1.Panel2.Enabled = true;
                m_EnterDescriptionTextBox.Enabled = m_UseDescription;
                if (!m_UseDescription)
                {
                    m_EnterDescriptionTextBox.Visible = false;
                }

                m_NewFileNameTextBox.Focus();
            }
        }

        /// <summary>
        /// Saveas file name changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewFilenameTextBox_TextChanged(object sender, EventArgs e)
        {
            var newFileName = m_NewFileNameTextBox.Text;

            // Each edit of the name replaces the description with the name minus its extension, so
            // "plan.xml" yields "plan". Dark gray marks this text as a suggestion.
            m_EnterDescriptionTextBox.ForeColor = Color.DarkGray;
            m_EnterDescriptionTextBox.Text = Path.GetFileNameWithoutExtension(newFileName);
        }

        /// <summary>
        /// Entering description EditBox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EnterDescriptionTextBox_Enter(object sender, EventArgs e)
        {
            // The text turns black while editing, and the caret goes to the end so typing extends
            // the suggested text instead of replacing it.
            m_EnterDescriptionTextBox.ForeColor = Color.Black;
            m_EnterDescriptionTextBox.Select(m_EnterDescriptionTextBox.Text.Length, 0);
        }

        /// <summary>
        /// Leave description EditBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EnterDescriptionTextBox_Leave(object sender, EventArgs e)
        {
            m_EnterDescriptionTextBox.ForeColor = Color.DarkGray;
            // Clearing the selection on leave avoids showing highlighted text in the unfocused
            // box.
            m_EnterDescriptionTextBox.Select(0, 0);
        }

        /// <summary>
        /// Take out Extension from selected filter. *.xml || *.csv -> .xml || .csv
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        private string GetExtension(string filter)
        {
            // The last dot wins, so "plan.v2.xml" gives ".xml". Text without any dot gives an
            // empty string.
            int ix2 = filter.LastIndexOf('.');
            var s = string.Empty;

            if (ix2 >= 0)
            {
                s = filter.Substring(ix2);
            }

            return s;
        }

        /// <summary>
        /// Take out Extension from selected filter. *.xml || *.csv -> .xml
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        private string GetFirstExtensionFromFilter(string filter)
        {
            // The text runs from the first '.' up to the first ';', or up to ')' when there is no
            // ';'. For example, "XML (*.xml;*.csv)" gives ".xml" and "CSV (*.csv)" gives ".csv".
            // When no terminator follows the dot, the result is empty.
            int ix2 = filter.IndexOf('.');
            int semicolon = filter.IndexOf(';');
            if (semicolon < 0)
            {
                semicolon = filter.IndexOf(')');
            }

            var s = string.Empty;

            if (ix2 >= 0 && semicolon > ix2)
            {
                s = filter.Substring(ix2, semicolon - ix2);
            }

            return s;
        }

        /// <summary>
        /// compare input filename's extension
        /// (You have to consider "file path" as well as "file name" now.)
        /// </summary>
        /// <param name="filetext"></param>
        /// <returns></returns>
        private string GetFileNameFromText(string filetext)
        {
            string ext = GetExtension(filetext);
            // This is a substring test against the whole filter text. A name whose extension
            // appears anywhere in the filter is kept as typed; otherwise the filter's first
            // extension is appended, so "plan" becomes "plan.xml" and "plan.txt" becomes
            // "plan.txt.xml" under an XML filter.
            if (ext != string.Empty && m_ViewModel.SelectedFilter.Contains(ext))
            {
                return filetext;
            }

            string outtext = filetext;
            outtext += GetFirstExtensionFromFilter(m_ViewModel.SelectedFilter);

            return outtext;
        }

        /// <summary>
        /// User would finish SaveFileForm. Notify output file name and description
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_SaveButton_Click(object sender, EventArgs e)
        {
            // The view model is filled before the open flag is set, so anything reacting to
            // FileControlOpen sees the final name and description.
            m_ViewModel.SelectedFile = GetFileNameFromText(m_NewFileNameTextBox.Text);
            m_ViewModel.FileDescription = m_EnterDescriptionTextBox.Text;

            m_FilesTableLayoutPanel.Controls.Clear();
            m_ViewModel.FileControlOpen = true;
        }

        /// <summary>
        /// User want to cancel current process.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            m_FilesTableLayoutPanel.Controls.Clear();
            m_ViewModel.FileControlCancel = true;
        }

        /// <summary>
        /// When saveas file name changed, set enable/disable okbutton.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_NewFileNameTextBox_TextChanged(object sender, EventArgs e)
        {
            SetEnableSaveButton();
        }

        private void SetEnableSaveButton()
        {
            // Any non-empty text enables saving, so whitespace alone also enables the button.
            if (m_NewFileNameTextBox.Text.Length > 0)
            {
                m_SaveButton.Enabled = true;
            }
            else
            {
                m_SaveButton.Enabled = false;
            }
        }

        #region FilelistOrder

        /// <summary>
        /// Order by Name
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_NameLabel_MouseClick(object sender, MouseEventArgs e)
        {
            // Sorted By Name && Not ByDesc
            if (m_SortOrder != LastSortOrder.NameOrdered)
            {
                // A first click sorts by name ascending and a repeat click switches to descending.
                // Within one name, the highest Sequence is listed first in both directions.
                m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(m_ViewModel.DisplayFileList.OrderBy(x => x?.Name).ThenByDescending(x => x?.Sequence).ToList());
                m_SortOrder = LastSortOrder.NameOrdered;
            }
            else
            {
                m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(m_ViewModel.DisplayFileList.OrderByDescending(x => x?.Name).ThenByDescending(x => x?.Sequence).ToList());
                m_SortOrder = LastSortOrder.NameOrderByDescending;
            }

            UpdateAndReOrderFilesTableLayoutPanel();
        }

        /// <summary>
        /// Order by size.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_SizeLabel_MouseClick(object sender, MouseEventArgs e)
        {
            // Sorted By Size && Not ByDesc
            if (m_SortOrder != LastSortOrder.SizeOrdered)
            {
                // A first click sorts by size ascending and a repeat click switches to descending.
                m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(m_ViewModel.DisplayFileList.OrderBy(x => x?.Size).ToList());
                m_SortOrder = LastSortOrder.SizeOrdered;
            }
            else
            {
                m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(m_ViewModel.DisplayFileList.OrderByDescending(x => x?.Size).ToList());
                m_SortOrder = LastSortOrder.SizeOrderByDescending;
            }

            UpdateAndReOrderFilesTableLayoutPanel();
        }

        /// <summary>
        /// Order by modify datetime.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_lastUpdatedLabel_MouseClick(object sender, MouseEventArgs e)
        {
            // Sorted By ModifiedDateTime && Not ByDesc
            if (m_SortOrder != LastSortOrder.LastUpdatedOrderByDescending)
            {
                // Unlike the other columns, a first click on the modified time sorts newest first,
                // and a repeat click sorts oldest first.
                m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(m_ViewModel.DisplayFileList.OrderByDescending(x => x?.Modified).ToList());
                m_SortOrder = LastSortOrder.LastUpdatedOrderByDescending;
            }
            else
            {
                m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(m_ViewModel.DisplayFileList.OrderBy(x => x?.Modified).ToList());
                m_SortOrder = LastSortOrder.LastUpdatedOrdered;
            }

            UpdateAndReOrderFilesTableLayoutPanel();
        }

        /// <summary>
        /// Order by LastUpdatedBy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_LastUpdatedByLabel_MouseClick(object sender, MouseEventArgs e)
        {
            // Sorted By LastUpdatedBy && Not ByDesc
            if (m_SortOrder != LastSortOrder.LastUpdatedByOrdered)
            {
                // Files with the same modifier are always ordered by modified time ascending,
                // whichever direction the modifier column has.
                m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(m_ViewModel.DisplayFileList.OrderBy(x => x?.ModifiedBy).ThenBy(x => x?.Modified).ToList());
                m_SortOrder = LastSortOrder.LastUpdatedByOrdered;
            }
            else
            {
                m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(m_ViewModel.DisplayFileList.OrderByDescending(x => x?.ModifiedBy).ThenBy(x => x?.Modified).ToList());
                m_SortOrder = LastSortOrder.LastOpdatedByOrderedByDescending;
            }

            UpdateAndReOrderFilesTableLayoutPanel();
        }

        /// <summary>
        /// Update FilesTablelayoutPanel with ViewModel.SelectFilesTabledata and OrderedList
        /// </summary>
        private void UpdateAndReOrderFilesTableLayoutPanel()
        {
            // This rewrites the text of the labels created by HandleFileListPropertyChanged
            // instead of creating new ones. It only reorders the same items, so every row 1..n
            // with columns 0..4 must already exist, and the header row 0 is never touched.
            var rowCell = 1;
            foreach (var item in m_ViewModel.DisplayFileList)
            {
                var columnCell = 0;
                var fileLabel = m_FilesTableLayoutPanel.GetControlFromPosition(columnCell, rowCell) as Label;
                fileLabel.Text = item.Name;
                columnCell++;

                var sequenceLabel = m_FilesTableLayoutPanel.GetControlFromPosition(columnCell, rowCell) as Label;
                sequenceLabel.Text = item.Sequence.ToString();
                columnCell++;

                var sizeLabel = m_FilesTableLayoutPanel.GetControlFromPosition(columnCell, rowCell) as Label;
                sizeLabel.Text = item.Size.ToString();
                columnCell++;

                var lastUpdatedLabel = m_FilesTableLayoutPanel.GetControlFromPosition(columnCell, rowCell) as Label;
                lastUpdatedLabel.Text = item.Modified.ToShortDateString() + " " + item.Modified.ToShortTimeString();
                columnCell++;

                var lastUpdatedByLabel = m_FilesTableLayoutPanel.GetControlFromPosition(columnCell, rowCell) as Label;
                lastUpdatedByLabel.Text = item.ModifiedBy;
                rowCell++;
            }
        }

        #endregion FilelistOrder

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The DPI is passed in because the sizes and offsets here are scaled with ScaleHelper,
        /// using the main form's DPI captured by the constructor.
        /// </summary>
        private void InitializeComponent(int dpi)
        {
            splitContainer1 = new SplitContainer();
            m_ProjectFolderTreeView = new FolderExplorerDevEx.VisualTree.ConnectExplorerTreeList();
            m_CancelButton = new Button();
            m_SaveButton = new Button();
            m_NewFileNameTextBox = new TextBox();
            m_FileNameLabel = new Label();
            m_DescriptionLabel = new Label();
            m_EnterDescriptionTextBox = new TextBox();
            m_Panel2ContentPanel = new Panel();
            m_TablePanel = new Panel();
            m_FilesTableLayoutPanel = new TableLayoutPanel();
            m_NameLabel = new Label();
            m_SizeLabel = new Label();
            m_SequenceLabel = new Label();
            m_LastUpdatedByLabel = new Label();
            m_lastUpdatedLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            m_FilesTableLayoutPanel.SuspendLayout();
            SuspendLayout();

            // splitContainer1
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.SplitterWidth = 10;
            splitContainer1.Panel1MinSize = 250;
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(m_ProjectFolderTreeView);
            splitContainer1.Panel2.BackColor = SystemColors.ControlLightLight;
            splitContainer1.Panel2.BorderStyle = BorderStyle.FixedSingle;
            splitContainer1.Panel2.Controls.Add(m_Panel2ContentPanel);
            splitContainer1.Size = new Size(874, 600);
            splitContainer1.SplitterDistance = 200;
            splitContainer1.TabIndex = 0;
            splitContainer1.Panel2.Visible = false;

            // m_ProjectFolderTreeView
            m_ProjectFolderTreeView.Dock = DockStyle.Fill;
            m_ProjectFolderTreeView.Location = new Point(0, 0);
            m_ProjectFolderTreeView.Name = "m_FoldersTreeView";
            m_ProjectFolderTreeView.Size = new Size(200, 600);
            m_ProjectFolderTreeView.TabIndex = 0;

            // m_CancelButton
            m_CancelButton.AutoSize = true;
            m_CancelButton.Location = new Point(m_Panel2ContentPanel.Size.Width - ScaleHelper.ScaleValue(120, dpi), m_Panel2ContentPanel.Size.Height - ScaleHelper.ScaleValue(60, dpi));
            m_CancelButton.Name = "m_CancelButton";
            m_CancelButton.Size = new Size(ScaleHelper.ScaleValue(100, dpi), ScaleHelper.ScaleValue(40, dpi));
            m_CancelButton.TabIndex = 6;
            m_CancelButton.UseVisualStyleBackColor = true;
            m_CancelButton.Click += m_CancelButton_Click;
            m_CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // m_SaveButton
            m_SaveButton.AutoSize = true;
            m_SaveButton.Location = new Point(m_Panel2ContentPanel.Size.Width - ScaleHelper.ScaleValue(240, dpi), m_Panel2ContentPanel.Size.Height - ScaleHelper.ScaleValue(60, dpi));
            m_SaveButton.Name = "m_SaveButton";
            m_SaveButton.Size = new Size(ScaleHelper.ScaleValue(100, dpi), ScaleHelper.ScaleValue(40, dpi));
            m_SaveButton.TabIndex = 5;
            m_SaveButton.UseVisualStyleBackColor = true;
            m_SaveButton.Click += m_SaveButton_Click;
            m_SaveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // m_FileNameLabel
            m_FileNameLabel.AutoSize = true;
            m_FileNameLabel.BackColor = SystemColors.ControlLightLight;
            m_FileNameLabel.BorderStyle = BorderStyle.None;
            m_FileNameLabel.Location = new Point(10, m_Panel2ContentPanel.Size.Height - ScaleHelper.ScaleValue(175, dpi));
            m_FileNameLabel.Name = "m_FileNameLabel";
            m_FileNameLabel.Size = new Size(ScaleHelper.ScaleValue(280, dpi), ScaleHelper.ScaleValue(20, dpi));
            m_FileNameLabel.TabIndex = 3;
            m_FileNameLabel.Font = new Font(m_FileNameLabel.Font.FontFamily, m_FileNameLabel.Font.Size * 1.2f);
            m_FileNameLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            // m_NewFileNameTextBox
            m_NewFileNameTextBox.AutoSize = true;
            m_NewFileNameTextBox.Location = new Point(10, m_Panel2ContentPanel.Size.Height + ScaleHelper.ScaleValue(85, dpi));
            m_NewFileNameTextBox.Name = "m_NewFileNameTextBox";
            m_NewFileNameTextBox.Size = new Size(360, 29);
            m_NewFileNameTextBox.TabIndex = 4;
            m_NewFileNameTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_NewFileNameTextBox.TextChanged += m_NewFileNameTextBox_TextChanged;

            // m_DescriptionLabel
            m_DescriptionLabel.BackColor = SystemColors.ControlLightLight;
            m_DescriptionLabel.BorderStyle = BorderStyle.None;
            m_DescriptionLabel.Location = new Point(10, m_Panel2ContentPanel.Size.Height - ScaleHelper.ScaleValue(60, dpi));
            m_DescriptionLabel.Name = "m_DescriptionLabel";
            m_DescriptionLabel.Size = new Size(ScaleHelper.ScaleValue(280, dpi), ScaleHelper.ScaleValue(20, dpi));
            m_DescriptionLabel.TabIndex = 8;
            m_DescriptionLabel.Font = new Font(m_DescriptionLabel.Font.FontFamily, m_DescriptionLabel.Font.Size * 1.2f);
            m_DescriptionLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            // m_EnterDescriptionTextBox
            m_EnterDescriptionTextBox.AutoSize = true;
            m_EnterDescriptionTextBox.Location = new Point(10, m_Panel2ContentPanel.Size.Height - ScaleHelper.ScaleValue(35, dpi));
            m_EnterDescriptionTextBox.Name = "m_NewFileNameTextBox";
            m_EnterDescriptionTextBox.Size = new Size(ScaleHelper.ScaleValue(360, dpi), ScaleHelper.ScaleValue(29, dpi));
            m_EnterDescriptionTextBox.TabIndex = 7;
            m_EnterDescriptionTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            // m_Panel2ContentPanel
            m_Panel2ContentPanel.BackColor = SystemColors.ControlLightLight;
            m_Panel2ContentPanel.Controls.Add(m_CancelButton);
            m_Panel2ContentPanel.Controls.Add(m_SaveButton);
            m_Panel2ContentPanel.Controls.Add(m_TablePanel);
            m_Panel2ContentPanel.Controls.Add(m_NewFileNameTextBox);
            m_Panel2ContentPanel.Controls.Add(m_FileNameLabel);
            m_Panel2ContentPanel.Controls.Add(m_DescriptionLabel);
            m_Panel2ContentPanel.Controls.Add(m_EnterDescriptionTextBox);
            m_Panel2ContentPanel.Size = new Size(674, 600);
            m_Panel2ContentPanel.Dock = DockStyle.Fill;

            // m_TablePanel
            m_TablePanel.AutoScroll = true;
            m_TablePanel.Size = new Size(m_Panel2ContentPanel.Size.Width - 10, m_Panel2ContentPanel.Size.Height - ScaleHelper.ScaleValue(200, dpi));
            m_TablePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_TablePanel.Location = new Point(5, 5);
            m_TablePanel.Controls.Add(m_FilesTableLayoutPanel);
            m_TablePanel.Name = "m_TablePanel";

            // m_FilesTableLayoutPanel
            m_FilesTableLayoutPanel.AutoScroll = true;
            m_FilesTableLayoutPanel.AutoSize = true;
            m_FilesTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_FilesTableLayoutPanel.Dock = DockStyle.Fill;
            m_FilesTableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
            m_FilesTableLayoutPanel.ColumnCount = 5;
            m_FilesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            m_FilesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ScaleHelper.ScaleValue(60, dpi)));
            m_FilesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ScaleHelper.ScaleValue(70, dpi)));
            m_FilesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ScaleHelper.ScaleValue(150, dpi)));
            m_FilesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ScaleHelper.ScaleValue(150, dpi)));
            m_FilesTableLayoutPanel.Controls.Add(m_NameLabel, 0, 0);
            m_FilesTableLayoutPanel.Controls.Add(m_SequenceLabel, 1, 0);
            m_FilesTableLayoutPanel.Controls.Add(m_SizeLabel, 2, 0);
            m_FilesTableLayoutPanel.Controls.Add(m_LastUpdatedByLabel, 3, 0);
            m_FilesTableLayoutPanel.Controls.Add(m_lastUpdatedLabel, 4, 1);
            m_FilesTableLayoutPanel.Location = new Point(2, 3);
            m_FilesTableLayoutPanel.Name = "m_FilesTableLayoutPanel";
            m_FilesTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ScaleHelper.ScaleValue(29, dpi)));
            m_FilesTableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            m_FilesTableLayoutPanel.BorderStyle = BorderStyle.FixedSingle;
            m_FilesTableLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_FilesTableLayoutPanel.TabIndex = 0;
            m_FilesTableLayoutPanel.Padding = new Padding(3, 3, 3, 3);
            m_FilesTableLayoutPanel.Margin = new Padding(3, 3, 3, 3);
            m_FilesTableLayoutPanel.Visible = false;

            // m_NameLabel
            m_NameLabel.AutoSize = true;
            m_NameLabel.Dock = DockStyle.Left;
            m_NameLabel.Margin = new Padding(3);
            m_NameLabel.Padding = new Padding(3);
            m_NameLabel.Font = new Font("Segoe UI", 10.125f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_NameLabel.Location = new Point(ScaleHelper.ScaleValue(52, dpi), 0);
            m_NameLabel.Name = "m_NameLabel";
            m_NameLabel.Size = new Size(293, 329);
            m_NameLabel.TabIndex = 0;
            m_NameLabel.TextAlign = ContentAlignment.MiddleLeft;

            // m_SequenceLabel
            m_SequenceLabel.AutoSize = true;
            m_SequenceLabel.Margin = new Padding(3);
            m_SequenceLabel.Padding = new Padding(3);
            m_SequenceLabel.Dock = DockStyle.Left;
            m_SequenceLabel.Font = new Font("Segoe UI", 10.125f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_SequenceLabel.Location = new Point(300, 0);
            m_SequenceLabel.Name = "m_SequenceLabel";
            m_SequenceLabel.Size = new Size(100, 329);
            m_SequenceLabel.TabIndex = 1;
            m_SequenceLabel.TextAlign = ContentAlignment.MiddleLeft;

            // m_SizeLabel
            m_SizeLabel.AutoSize = true;
            m_SizeLabel.Dock = DockStyle.Left;
            m_SizeLabel.Margin = new Padding(3);
            m_SizeLabel.Padding = new Padding(3);
            m_SizeLabel.Font = new Font("Segoe UI", 10.125f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_SizeLabel.Location = new Point(310, 0);
            m_SizeLabel.Name = "m_SizeLabel";
            m_SizeLabel.Size = new Size(100, 329);
            m_SizeLabel.TabIndex = 2;
            m_SizeLabel.TextAlign = ContentAlignment.MiddleLeft;

            // m_LastUpdatedByLabel
            m_LastUpdatedByLabel.AutoSize = true;
            m_LastUpdatedByLabel.Margin = new Padding(3);
            m_LastUpdatedByLabel.Padding = new Padding(3);
            m_LastUpdatedByLabel.Dock = DockStyle.Left;
            m_LastUpdatedByLabel.Font = new Font("Segoe UI", 10.125f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_LastUpdatedByLabel.Location = new Point(416, 0);
            m_LastUpdatedByLabel.Name = "m_LastUpdatedByLabel";
            m_LastUpdatedByLabel.Size = new Size(145, 532);
            m_LastUpdatedByLabel.TabIndex = 4;
            m_LastUpdatedByLabel.TextAlign = ContentAlignment.MiddleLeft;

            // m_lastUpdatedLabel
            m_lastUpdatedLabel.AutoSize = true;
            m_lastUpdatedLabel.Margin = new Padding(3);
            m_lastUpdatedLabel.Padding = new Padding(3);
            m_lastUpdatedLabel.Dock = DockStyle.Left;
            m_lastUpdatedLabel.Font = new Font("Segoe UI", 10.125f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_lastUpdatedLabel.Location = new Point(572, 0);
            m_lastUpdatedLabel.Name = "m_lastUpdatedLabel";
            m_lastUpdatedLabel.Size = new Size(145, 329);
            m_lastUpdatedLabel.TabIndex = 3;
            m_lastUpdatedLabel.TextAlign = ContentAlignment.MiddleLeft;

            // SelectOutputFileControl
            Controls.Add(splitContainer1);
            Name = "SelectOutputFileControl";
            Size = new Size(620, 350);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            m_FilesTableLayoutPanel.ResumeLayout(false);
            m_FilesTableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
