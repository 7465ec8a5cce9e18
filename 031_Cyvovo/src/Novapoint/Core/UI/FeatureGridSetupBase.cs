/*
 * Supplies the rows and the shared column set for grids that list Quadri feature items.
 * FeatureGridRow reads its setup through Setup.GridSetup, cast to FeatureGridSetupBase, to find
 * the Name, Feature Type and State columns that the setup creates in InitializeColumns. The row
 * produces cell values, icons, tooltips and filter results from its QuadriFeatureItem. The row
 * also calls back into the setup through two virtual hooks: RowCheckedChanged when its check state
 * changes, and IsRowFilteredOut when its text matches the filter. Derived setups decide which of
 * the three columns are added to the grid, and they override the hooks to connect rows to a query
 * controller.
 */
using System;
using System.Collections.Generic;
using Divelements.SandGrid;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Handles setup and properties for a search result feature reference grid.
    /// </summary>
    internal sealed class FeatureGridRow :
        QueryGridRowBase
    {
        #region Fields

        /// <summary>
        /// Icon caches shared by every FeatureGridRow instance. Each one is filled from
        /// ConfigurationResources on first use by the matching property below.
        /// </summary>
        private static System.Drawing.Image m_FeatureIconNew;
        private static System.Drawing.Image m_FeatureIconDefaultServer;
        private static System.Drawing.Image m_FeatureIconModified;
        private static System.Drawing.Image m_FeatureIconDirty;
        private static System.Drawing.Image m_FeatureIconDefault;

        #endregion

        #region Constructors

        /// <summary>
        /// Rejects a null feature item, so every other member can use FeatureItem without a null
        /// check until ReleaseManagedResources clears it.
        /// </summary>
        public FeatureGridRow(ModelQuerySetup setup, QuadriFeatureItem featureItem)
            : base(setup)
        {
            if (featureItem == null) throw new ArgumentNullException("featureItem");
            FeatureItem = featureItem;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the grid setup as a FeatureGridSetupBase
        /// </summary>
        public FeatureGridSetupBase GridSetup
        {
            // Throws InvalidCastException if the setup's grid setup is not a FeatureGridSetupBase.
            // Every column comparison and hook call in this row goes through this cast.
            get { return (FeatureGridSetupBase)Setup.GridSetup; }
        }

        /// <summary>
        /// Get the feature reference item.
        /// </summary>
        public QuadriFeatureItem FeatureItem { get; private set; }

        #endregion

        /// <summary>
        /// Matches the requested column by reference against the setup's column instances. Any
        /// column that is not one of the three feature columns falls through to the base class.
        /// </summary>
        public override object GetCellValue(GridColumn column)
        {
            if (column == GridSetup.ColumnName)
            {
                // Wraps the display text so the Name column sorts naturally and not character by
                // character, for example so that "Item 2" sorts before "Item 10".
                return new Cyvovo.Core.Utils.NaturalComparedString(FeatureItem.ToString());
            }
            if (column == GridSetup.ColumnFeatureType)
            {
                return FeatureItem.FeatureTypeName;
            }
            if (column == GridSetup.ColumnState)
            {
                return FeatureItem.FeatureState;
            }
            return base.GetCellValue(column);
        }

        /// <summary>
        /// Builds a four-line tooltip in a fixed order, whatever the position. The lines are name,
        /// ID, feature type and state, and the header texts are reused as labels.
        /// </summary>
        protected override string GetTooltipText(System.Drawing.Point position)
        {
            return GridSetup.ColumnName.HeaderText + ": " + FeatureItem.Name + "\n" +
                string.Format("ID: {0}\n", FeatureItem.FeatureId) +
                GridSetup.ColumnFeatureType.HeaderText + ": " + FeatureItem.FeatureTypeName + "\n" +
                string.Format("{0}: {1}", GridSetup.ColumnState.HeaderText, FeatureItem.FeatureState);
        }

        /// <inheritdoc />
        protected override System.Drawing.Image GetCellImage(GridColumn column)
        {
            // Only the Name column gets a state icon. A dirty item shows the error icon no matter
            // what its server state is, because the IsDirty check runs before the switch.
            if (column == GridSetup.ColumnName)
            {
                if (FeatureItem.IsDirty)
                {
                    return FeatureIconDirty;
                }

                switch (FeatureItem.FeatureState)
                {
                    case QuadriItemServerState.Added:
                        return FeatureIconNew;

                    // Uses the same feature_instance_16 resource as the default case, but through
                    // its own cached field.
                    case QuadriItemServerState.SkybarRefOnly:
                        return FeatureIconDefaultServer;

                    case QuadriItemServerState.Modified:
                        return FeatureIconModified;

                    default:
                        return FeatureIconDefault;
                }
            }
            return base.GetCellImage(column);
        }

        /// <summary>
        /// Get the feature new icon.
        /// </summary>
        private static System.Drawing.Image FeatureIconNew
        {
            // Null-coalescing lazy load: the resource is read the first time and the cached image
            // is returned after that.
            get { return m_FeatureIconNew ?? (m_FeatureIconNew = ConfigurationResources.feature_new_16); }
        }
        /// <summary>
        /// Get the default server icon.
        /// </summary>
        private static System.Drawing.Image FeatureIconDefaultServer
        {
            get { return m_FeatureIconDefaultServer ?? (m_FeatureIconDefaultServer = ConfigurationResources.feature_instance_16); }
        }
        /// <summary>
        /// Get the modified icon.
        /// </summary>
        private static System.Drawing.Image FeatureIconModified
        {
            get { return m_FeatureIconModified ?? (m_FeatureIconModified = ConfigurationResources.feature_modified_16); }
        }
        /// <summary>
        /// Get the dirty icon.
        /// </summary>
        private static System.Drawing.Image FeatureIconDirty
        {
            get { return m_FeatureIconDirty ?? (m_FeatureIconDirty = ConfigurationResources.feature_error_16); }
        }
        /// <summary>
        /// Get the default icon.
        /// </summary>
        private static System.Drawing.Image FeatureIconDefault
        {
            get { return m_FeatureIconDefault ?? (m_FeatureIconDefault = ConfigurationResources.feature_instance_16); }
        }

        #region ApplyFilter

        /// <inheritdoc/>
        public override void ApplyFilter(string filterText, GridColumn groupColumn, bool showEmptyRows)
        {
            // A row stays visible only if the filter is empty, or if it matches the name, feature
            // type name or feature ID without regard to case. Even then the setup's
            // IsRowFilteredOut has the final say. For example, filter "12" matches ID 3120 and
            // defers to the setup, while filter "xyz" with no match hides the row whatever the
            // setup says.
            SetFilteredOut(string.IsNullOrEmpty(filterText)
                || FeatureItem.ToString().IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) != -1
                || FeatureItem.FeatureTypeName.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) != -1
                || FeatureItem.FeatureId.ToString().IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) != -1
                ? GridSetup.IsRowFilteredOut(this)
                : true);
        }

        #endregion

        protected override void ReleaseManagedResources()
        {
            // Drops the reference to the feature item before the base class releases its own
            // resources. Any later access to FeatureItem will see null.
            FeatureItem = null;
            base.ReleaseManagedResources();
        }

        /// <inheritdoc />
        protected override void OnCheckedChanged()
        {
            base.OnCheckedChanged();
            // Runs after the base handling, so the setup sees the row's updated checked state when
            // it is notified.
            GridSetup.RowCheckedChanged(this);
        }

    }

    /// <summary>
    /// Grid setup object for feature reference grids.
    /// </summary>
    internal abstract class FeatureGridSetupBase : QueryGridSetupBase
    {
        #region Fields

        /// <summary>
        /// Selection passed in by the caller and required to be non-null. Derived setups read it
        /// through the QuadriSelection property, both to build row setups and to reach the feature
        /// query.
        /// </summary>
        private readonly QuadriSelection m_QuadriSelection;

        /// <summary>
        /// Assigned only in InitializeColumns, so these three columns stay null until the base
        /// Initialize sequence has called it.
        /// </summary>
        private GridColumn m_ColumnName;
        private GridColumn m_ColumnFeatureType;
        private GridColumn m_ColumnState;

        #endregion

        #region Constructors

        protected FeatureGridSetupBase(QueryGrid grid, QueryControllerBase queryController, QuadriSelection quadriSelection)
            : base(grid, queryController)
        {
            if (quadriSelection == null) throw new ArgumentNullException("quadriSelection");
            m_QuadriSelection = quadriSelection;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the name column.
        /// </summary>
        public GridColumn ColumnName => m_ColumnName;

        /// <summary>
        /// Get the feature type column.
        /// </summary>
        public GridColumn ColumnFeatureType => m_ColumnFeatureType;

        /// <summary>
        /// Get the state column.
        /// </summary>
        public GridColumn ColumnState => m_ColumnState;

        /// <inheritdoc />
        public override bool IsPermanent
        {
            // Feature grids are never permanent.
            get { return false; }
        }

        /// <summary>
        /// Get the quadri selection.
        /// </summary>
        public QuadriSelection QuadriSelection => m_QuadriSelection;

        #endregion

        #region Methods

        /// <summary>
        /// Default hook that does nothing. FeaturesByTypeGridSetup overrides it to push the row's
        /// checked state to the query controller.
        /// </summary>
        internal virtual void RowCheckedChanged(FeatureGridRow row)
        {
        }

        internal virtual bool IsRowFilteredOut(FeatureGridRow row)
        {
            // By default, a row that passes the text filter is never hidden by the setup.
            return false;
        }

        #endregion

        #region Grid initialization

        /// <inheritdoc />
        protected override void InitializeColumns(List<GridColumn> columns)
        {
            // Creates the columns but does not add them to the list. Each derived setup picks
            // which of them to add. The Tag gives each column a key and a visibility rule: Name is
            // always shown, Feature Type only in detail view when not grouped, and State never.
            m_ColumnName = new GridColumn(Resources.GridColumn_Name)
            {
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.DataCells,
                ResizeBehavior = ElementResizeBehavior.AutoSize,
                Width = 100,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.Simple,
                Tag = new QueryGridColumnAttributes("Name", ColumnVisibility.Always)
            };

            m_ColumnFeatureType = new GridColumn("Feature Type")
            {
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.DataCells,
                ResizeBehavior = ElementResizeBehavior.AutoSize,
                Width = 100,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.Simple,
                Tag = new QueryGridColumnAttributes("FeatureType", ColumnVisibility.WhenDetailViewAndNotGrouped)
            };

            m_ColumnState = new GridColumn("State")
            {
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.DataCells,
                ResizeBehavior = ElementResizeBehavior.AutoSize,
                Width = 60,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.Simple,
                Tag = new QueryGridColumnAttributes("ServerState", ColumnVisibility.Never)
            };
        }

        #endregion


    }
}
