using Divelements.SandGrid;

using log4net;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Cyvovo.Novapoint.Core.UI.Properties;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Permanent default view that lists the project's root feature type and, when instance support
    /// is on, opens a type's instances as a sub-setup.
    /// </summary>
    internal sealed class GlobalFeatureTypeFilterGridSetup : QueryGridSetupBase
    {
        #region Fields
        
        private GridColumn m_ColumnName;

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly bool m_InstanceSupport;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="GlobalFeatureTypeFilterGridSetup" /> class.
        /// </summary>
        /// <param name="grid">The grid this QueryGridSetup will be applied to.</param>
        /// <param name="queryController">A <see cref="QueryControllerBase" /> instance.</param>
        /// <param name="selection">A collection of objects that must implement <see cref="IModel" /> and <see cref="IFeatureQuery" />.</param>
        /// <param name="instanceSupport">Determines whether it is possible to view the instances of a particular feature type</param>
        /// <param name="featureTypeIndex">Index for the feature types in the project</param>
        public GlobalFeatureTypeFilterGridSetup(QueryGrid grid, QueryControllerBase queryController, IEnumerable<ModelQueryPair> selection, bool instanceSupport = false, IFeatureTypeIndex featureTypeIndex = null, HashSet<int> featureTypeIdsOfInterest = null)
            : base(grid, queryController)
        {
            // A null selection is rejected before Initialize runs, so no columns are built for an
            // unusable setup.
            if (selection == null)
                throw new ArgumentNullException("selection");

            m_InstanceSupport = instanceSupport;
            FeatureTypeIdsOfInterest = featureTypeIdsOfInterest;

            // Initialize comes before the model setups are created, so m_ColumnName and the other
            // columns exist when rows are added.
            Initialize();

            // Pairs whose model or query is not Quadri-based are skipped silently; an empty result
            // leaves the grid with no rows.
            foreach (var modelFeatureSelection in selection.Where(mqp => mqp.Model is QuadriModel && mqp.Query is QuadriSelection))
            {
                // Only the main model gets the feature type index; every other model is given
                // null.
                var setup = new ModelQuerySetup((QuadriModel) modelFeatureSelection.Model, this, (QuadriSelection) modelFeatureSelection.Query, modelFeatureSelection.IsMainModel, modelFeatureSelection.IsMainModel ? featureTypeIndex : null);
                Models.Add(setup);
            }

            // The setup is marked active before rows are loaded, so AddRow works on an active
            // grid.
            Active = true;

            foreach (var setup in Models)
                LoadFeatureTypes(setup);
        }
        
        #endregion

        #region Initialization

        private void LoadFeatureTypes(ModelQuerySetup setup)
        {
            var index = setup.FeatureTypeIndex;

            // Takes the feature types that are abstract and have no super type, i.e. the roots of
            // the type hierarchy.
            var abstractRootFeatureTypes = ((QuadriProjectBase)setup.Model.Project).FeatureTypes.Where(t => t.Value.IsAbstract && t.Value.SuperType == null);
            // When several abstract roots exist, only the first in dictionary order gets a row;
            // with none, this model adds no row.
            if (abstractRootFeatureTypes.Count() > 0)
            {
                AddRow(new FeatureTypeZeroGridRow(setup, abstractRootFeatureTypes.First().Value));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Determines whether the current QueryGridSetup should be in use if it is not the active one.
        /// </summary>
        public override bool InUse
        {
            // Ties the inactive-use state of this view to whether the feature selection is in use
            // on the controller.
            get { return QueryController.FeaturesSelectionInUse; }
        }

        /// <summary>
        ///     Determines whether the current QueryGridSetup is a permanent one.
        /// </summary>
        public override bool IsPermanent
        {
            get { return true; }
        }

        /// <summary>
        /// Determines whether it is possible to view the instances of the related feature type
        /// </summary>
        public bool HasInstanceSupport
        {
            get { return m_InstanceSupport; }
        }

        /// <summary>
        /// Gets or sets a set of feature type Ids we are interested in and expected to find when producing the
        /// items for the property grid
        /// </summary>
        public HashSet<int> FeatureTypeIdsOfInterest { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        ///     Sets up the content of the grid.
        /// </summary>
        public override void LoadContent()
        {
        }

        #endregion

        #region Column properties

        public GridColumn ColumnName
        {
            get { return m_ColumnName; }
        }

        /// <summary>
        ///     Gets the title of the default view of the <see cref="QueryGrid" />.
        /// </summary>
        public override string Title
        {
            get { return Resources.AllFeatureTypes; }
        }

        #endregion

        #region Column implementation

        protected override void InitializeColumns(List<GridColumn> columns)
        {
            m_ColumnName = new GridColumn(Resources.GridColumn_Name)
            {
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.Remaining,
                ResizeBehavior = ElementResizeBehavior.FillRemaining,
                Width = 200,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.FirstAscending,
                Tag = new QueryGridColumnAttributes("Name", ColumnVisibility.Always)
            };

            columns.Add(m_ColumnName);
        }

        #endregion

        #region Override of QueryGridSetupBase

        /// <summary>
        ///     Applies the filter to all items currently displayed.
        /// </summary>
        /// <param name="filterCause">The cause of the filter application.</param>
        protected override void ApplyFilter(FilterCause filterCause)
        {
            // The timing covers only the base filter pass, not the watermark text built after it.
            var sw = new Stopwatch();
            sw.Start();
            base.ApplyFilter(filterCause);
            m_Log.InfoFormat("ApplyFilter performed in {0} ms", sw.ElapsedMilliseconds);

            // Convert the filters we're applying to something that can be used in the extra watermark
            ExtraWatermarkText = GetExtraWatermarkTextForFilters(ShowEmptyRows, QueryController);
        }

        /// <summary>
        /// Gets the extra watermark text to show in the UI which summarizes the filters we're applying
        /// </summary>
        internal static string GetExtraWatermarkTextForFilters(
            bool showEmptyRows, QueryControllerBase queryController)
        {
            if (queryController == null)
                throw new ArgumentNullException("queryController");

            // Stays null when empty rows are shown or no task or location filter is active, which
            // means no extra watermark.
            var text = default(string);

            // The filter summary only applies when empty rows are hidden, because only then do
            // these filters remove rows.
            if (!showEmptyRows)
            {
                // Check for what we do not show due to of all the filters we apply (excluding free text)
                if (queryController.TaskSelectionInUse || queryController.LocationSelectionUnUse)
                {
                    var listing = new List<string>();
                    if (queryController.TaskSelectionInUse)
                        listing.Add(Resources.PageTitle_Tasks);
                    if (queryController.LocationSelectionUnUse)
                        listing.Add(Resources.PageTitle_Location);

                    // Example: with both filters active, the text is the FilteredBy format filled
                    // with the tasks and location titles joined by the separator.
                    text = string.Format(Resources.ExtraWatermark_FilteredBy,
                        string.Join(Resources.FilterListingSeparator, listing));
                }
            }

            return text;
        }
        #endregion

        #region Event handling

        internal override void GridKeyDown(KeyEventArgs e)
        {
            // Use right arrow to open up instances
            if (e.Modifiers == 0 && e.KeyCode == Keys.Right && m_InstanceSupport)
            {
                var rowType = Grid.FocusedRow as FeatureTypeGridRow;
                if (rowType != null)
                {
                    ShowFeatureInstancesOfRow(rowType);
                }
                // The key press is suppressed even when the focused row is not a feature type row,
                // so the grid never handles Right itself in this mode.
                e.SuppressKeyPress = true;
            }
        }

        private void ShowFeatureInstancesOfRow(FeatureTypeGridRow row)
        {
            // The previous cursor is saved so the finally block can restore it even if building
            // the sub-setup throws.
            var cursor = Grid.Cursor;
            Grid.Cursor = Cursors.WaitCursor;

            try
            {
                var setup = new FeaturesByTypeGridSetup(Grid, QueryController, row.Setup.Selection, row.FeatureType);
                // The sub-setup takes on this view's empty-row setting and watermark, so the
                // active filters stay visible after drilling down.
                setup.ShowEmptyRows = ShowEmptyRows;
                setup.ExtraWatermarkText = ExtraWatermarkText;
                // Without a PushSubSetup subscriber the new setup is built and then dropped.
                if (PushSubSetup != null)
                    PushSubSetup.Invoke(this, setup);
            }
            finally
            {
                Grid.Cursor = cursor;
            }
        }
        #endregion

        #region Other

        protected override void InitializeGroupColumns(List<GridColumn> groupColumns)
        { }

        #endregion
    }
}
