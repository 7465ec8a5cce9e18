/*
 * Shows one task type as a grid row. The constructor builds its folder path, takes its check state
 * from the query controller, marks it checked when its ID is among the selection's chosen task
 * definitions, and loads the shared status images. The cells give name, date modified, type name
 * and path, and the name cell shows the type icon joined with a status badge. Filtering matches
 * text against name, description, ID and path. Checking a row is passed back to the controller
 * while grid updates are suspended.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Divelements.SandGrid;
using Cyvovo.Core.Utils;
using Divelements.SandGrid.Specialized;
using Cyvovo.Beldalio.Core.UI;

namespace  Cyvovo.Novapoint.Core.UI
{
    internal class TaskTypeGridRow: QueryGridRowBase
    {
        private readonly  QuadriTaskType m_TaskType;
        private string m_TaskPath;

        #region  Constructor
        public TaskTypeGridRow( ModelQuerySetup setup,  QuadriTaskType taskType )
            : base(setup)
        {
            if (taskType == null) throw new ArgumentNullException("taskType");

            m_TaskType = taskType;
            
            // The path is built first so that TaskPath holds a value before anything reads the
            // row.
            BuildTaskPath();
            // CheckState comes from the controller, while Checked is set only from the selection's
            // chosen IDs; the two are assigned independently.
            CheckState = this.GridSetup.QueryController.GetTaskTypeCheckState(m_TaskType);
            Checked = Setup.Selection.ChoosenTaskDefinitionIds.Contains(m_TaskType.TaskTypeID);
            SetupIcons();
        }
        #endregion

        #region QueryGridRow implementation

        public override void ApplyFilter(string filterText, GridColumn groupColumn, bool showEmptyRows)
        {
            // A row stays visible when the filter is empty or the text appears,
            // case-insensitively, in any of the four fields. Example: filter "12" keeps a task
            // whose TaskTypeID is 123 even if its name does not match.
            bool filteredOut = !string.IsNullOrEmpty(filterText) &&
                                 m_TaskType.Name.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1 &&
                                 m_TaskType.Description.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1 &&
                                 m_TaskType.TaskTypeID.ToString().IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1 &&
                                 m_TaskPath.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1;
            SetFilteredOut(filteredOut);
        }

        #endregion

        #region properties

        public string TaskPath
        {
            get { return m_TaskPath; }
            private set
            {
                // Assigning an equal value does nothing, so the path column is only told to
                // refresh on a real change.
                if (value != m_TaskPath)
                {
                    m_TaskPath = value;
                    NotifyColumnValueChanged(GridSetup.ColumnPath);
                }
            }
        }

        #endregion

        #region GridRow implementation

        public override object GetCellValue(GridColumn column)
        {
            // Names are wrapped in NaturalComparedString for sorting; a null name becomes empty.
            if (column == GridSetup.ColumnName) return new NaturalComparedString(m_TaskType.Name != null ? m_TaskType.Name : String.Empty);
            else if (column == GridSetup.ColumnDateModified)
            {
                // DateTime.MinValue marks "no date": types that are not definitions, or
                // definitions whose LastModified is MinValue, show an empty cell instead of that
                // date.
                DateTime dt = DateTime.MinValue;
                QuadriTaskDefinition td = m_TaskType as QuadriTaskDefinition;
                if( td != null)
                    dt = td.LastModified;
                if (DateTime.MinValue == dt) return null;
                else return dt;
            }
            else if (column == GridSetup.ColumnType) return TypeText;
            else if (column == GridSetup.ColumnPath) return new NaturalComparedString(m_TaskPath != null ? m_TaskPath : String.Empty);
            else return base.GetCellValue(column);
        }

        protected override Image GetCellImage(GridColumn column)
        {
            if (column != GridSetup.ColumnName) return base.GetCellImage(column);
            else return Icon;
        }

        public override void UpdateCheckState()
        {
            CheckState = GridSetup.QueryController.GetTaskTypeCheckState(m_TaskType);
            base.UpdateCheckState();
        }

        #endregion

        #region QueryGridRow overrrides

        /// <summary>
        /// The controller update runs between SuspendUpdates and ResumeUpdates, and finally
        /// guarantees the resume even if SetTaskTypeChecked throws.
        /// </summary>
        protected override void OnCheckedChanged()
        {
            base.OnCheckedChanged();

            GridSetup.SuspendUpdates();
            try
            {
                GridSetup.QueryController.SetTaskTypeChecked(m_TaskType, Checked);
            }
            finally
            {
                GridSetup.ResumeUpdates();
            }
        }

        #endregion


        #region properties

        /// <summary>
        /// A new merged bitmap is built on every read. The type icon comes from the setup's
        /// registry lookup, and when none is found the shared default icon is used instead.
        /// </summary>
        public Image Icon
        {
            get
            {
                Image icon = null;
                QuadriTaskDefinition taskDef = m_TaskType as QuadriTaskDefinition;
                if (taskDef != null)
                {
                    icon = GridSetup.GetTaskTypeDefinitionIcon(taskDef.TaskTypeTag);
                }
                if (icon == null)
                {
                    icon = GetDefaultIcon();
                }
                
                // Now retrieve the status image
                Image iconStatus = FindImageForTaskStatus(m_TaskType);

                return MergeImages(icon, iconStatus);
            }
        }

        /// <summary>
        /// Missing images become blank bitmaps (16x16 for the icon, 12x16 for the status). The
        /// status image is drawn first on the left, with the icon after it. Example: 16x16 icon and
        /// 12x16 status give a 28x16 image, with the icon at x = 12.
        /// </summary>
        Image MergeImages(Image img, Image img2)
        {
            Image mImage = null;
            if (img == null)
            {
                img = new Bitmap(16, 16);
            }
            if (img2 == null)
            {
                img2 = new Bitmap(12, 16);
            }

            int height = img.Height;
            if (img2.Height > height)
            {
                height = img2.Height;
            }
            int width = img.Width+img2.Width;

            List<Image> images = new List<Image>(new Image[2] { img2, img });
            mImage = new Bitmap(width, height);
            using (Graphics graph = Graphics.FromImage(mImage))
            {
                graph.Clear(Color.Transparent);
                int x = 0;
                foreach (Image i in images)
                {
                    graph.DrawImage(i, new Rectangle(x, 0, i.Width, i.Height));
                    x += i.Width;
                }
            }
            return mImage;
        }

        /// <summary>
        /// The checks run in priority order: new, deleted, updated, read-only. A writable type with
        /// a positive ID then gets the reserved image, a negative ID the added image, and ID 0 no
        /// badge.
        /// </summary>
        private Image FindImageForTaskStatus( QuadriTaskType taskType)
        {
            if (taskType == null)
                return null;
            if (taskType.IsNew)
                return m_StatusAddedImage;
            if ( taskType.IsDeleted)
                return m_StatusDeletedImage;
            if (taskType.IsUpdated)
                return m_StatusModifiedImage;
            if (taskType.ReadOnly)
                return m_StatusReadOnlyImage;
            if (!taskType.ReadOnly && taskType.TaskTypeID > 0)
                return m_StatusReservedImage;
            if (!taskType.ReadOnly && taskType.TaskTypeID < 0)
                return m_StatusAddedImage;
            return null;
        }

        /// <summary>
        /// Casts the owning setup; a setup of any other type makes this throw InvalidCastException.
        /// </summary>
        public TaskTypeGridSetup GridSetup
        {
            get
            {
                return (TaskTypeGridSetup)Setup.GridSetup;
            }
        }

        public  QuadriTaskType TaskType
        {
            get
            {
                return m_TaskType;
            }
        }

        /// <summary>
        /// Empty for task types that are not definitions; otherwise the registry name, or the tag
        /// itself when no definition is found.
        /// </summary>
        public string TypeText
        {
            get
            {
                string type = "";
                QuadriTaskDefinition taskDef = m_TaskType as QuadriTaskDefinition;
                if (taskDef != null)
                {
                    type = GridSetup.GetTaskTypeDefinitionName(taskDef.TaskTypeTag);
                }
                return type;
            }
        }

        /// <summary>
        /// Loaded on first use and then shared by every row through the static field.
        /// </summary>
        Image GetDefaultIcon()
        {
            if (m_DefaultIcon == null)
            {
                m_DefaultIcon = ConfigurationResources.task_default_16;
            }
            return m_DefaultIcon;
        }

        /// <summary>
        /// Static, so all rows share one set of images; the status images are reassigned by
        /// SetupIcons each time a row is constructed.
        /// </summary>
        static Image m_DefaultIcon = null;
        static Image m_StatusReservedImage = null;
        static Image m_StatusAddedImage = null;
        static Image m_StatusModifiedImage = null;
        static Image m_StatusReadOnlyImage = null;
        static Image m_StatusDeletedImage = null;

        // Description column indices
        /// <summary>
        /// index of name column
        /// </summary>
        public const int ColumnIndexName = 0;
        /// <summary>
        /// index of date column
        /// </summary>
        public const int ColumnIndexDate = 1;
        /// <summary>
        /// index of type column
        /// </summary>
        public const int ColumnIndexType = 2;
        /// <summary>
        /// index of path column
        /// </summary>
        public const int ColumnIndexPath = 3;

        void SetupIcons()
        {
            m_StatusAddedImage = ConfigurationResources.StatusAdded;
            m_StatusReservedImage = ConfigurationResources.StatusReserved;
            m_StatusModifiedImage = ConfigurationResources.StatusModified;
            m_StatusReadOnlyImage = ConfigurationResources.StatusReadOnly;
            m_StatusDeletedImage = ConfigurationResources.StatusDeleted;
        }

        /// <summary>
        /// Walks up the parent chain and leaves out the topmost folder. Example: a task in B,
        /// inside A, inside the root yields "/A/B", while a task directly in the root yields "/".
        /// </summary>
        void BuildTaskPath()
        {
            string path = string.Empty;
            
            var parent = m_TaskType.ParentFolder;
            while (parent != null)
            {
                if (parent.ParentFolder != null)
                    path = "/" + parent.Name + path;
                parent = parent.ParentFolder;
            }
            TaskPath = string.Empty != path ? path : "/";
        }
        #endregion
    }
}
