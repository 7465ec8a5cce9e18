using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Beldalio.TcConnect.TcUi;
using Cyvovo.Novapoint.TcConnect.TcModel;
using Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.VisualTree;

namespace Cyvovo.Novapoint.TcConnect.TcUi
{
    /// <summary>
    /// What the two file controls of the Connect dialog share: the folder tree beside the file
    /// table, the table's column headers, the project root and view model they show, and the
    /// column the table was last sorted by. Each control builds these in its own
    /// InitializeComponent and answers the tree's and the view model's changes itself.
    /// </summary>
    public abstract class SelectFileControlBase : UserControl
    {
        /// <summary>
        /// The column, and direction, the file table was last sorted by.
        /// </summary>
        public enum LastSortOrder
        {
            NameOrdered,
            NameOrderByDescending,
            SizeOrdered,
            SizeOrderByDescending,
            LastUpdatedOrdered,
            LastUpdatedOrderByDescending,
            LastUpdatedByOrdered,
            LastOpdatedByOrderedByDescending
        }

        protected ProjectRoot m_ProjectRoot;
        protected SelectFileViewModel m_ViewModel;
        protected bool m_IsFilesPreSelected;
        protected bool m_OpenWithoutSelection;
        protected bool m_IsReImport;
        protected LastSortOrder m_SortOrder;

        protected SplitContainer splitContainer1;
        protected ConnectExplorerTreeList m_ProjectFolderTreeView;
        protected Panel m_TablePanel;
        protected TableLayoutPanel m_FilesTableLayoutPanel;
        protected Label m_NameLabel;
        protected Label m_SizeLabel;
        protected Label m_SequenceLabel;
        protected Label m_LastUpdatedByLabel;
        protected Label m_lastUpdatedLabel;

        /// <summary>
        /// The tree's selected top-level object (a project) changed.
        /// </summary>
        protected abstract void SelectedRootObject_PropertyChanged(object sender, SelectedObjectEventArgs e);

        /// <summary>
        /// The tree's selected object inside the project (a folder) changed.
        /// </summary>
        protected abstract void SelectedChildObject_PropertyChanged(object sender, SelectedObjectEventArgs e);

        /// <summary>
        /// The selected project told of a change; "RootFileList" means its files were fetched.
        /// </summary>
        protected abstract void RootFileList_PropertyChanged(object sender, PropertyChangedEventArgs e);

        /// <summary>
        /// The selected folder told of a change; "ChildFileList" means its files were fetched.
        /// </summary>
        protected abstract void ChildFileList_PropertyChanged(object sender, PropertyChangedEventArgs e);

        /// <summary>
        /// The view model told of a change.
        /// </summary>
        protected abstract void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e);
    }
}
