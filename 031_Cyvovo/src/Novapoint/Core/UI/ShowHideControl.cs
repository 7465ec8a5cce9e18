using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Divelements.SandGrid;
using System.Reflection;
using Cyvovo.Novapoint.Core.UI.Properties;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
    public partial class ShowHideControl : UserControl
    {
        private readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds every grid setup that ClearGridSetups must dispose.
        /// </summary>
        internal readonly Stack<QueryGridSetupBase> m_TaskGridSetupStack = new Stack<QueryGridSetupBase>(2);

        private string m_FilterText;

        internal QueryControllerBase m_QueryController;
        internal QueryGridSetupBase m_TaskGridSetup;

        public delegate void RedrawShowHide();

        public ShowHideControl()
        {
            this.InitializeComponent();

        }

        /// <summary>
        /// Initializes the control with the specified model and quadri queries.
        /// </summary>
        /// <param name="quadriModel">The quadri model.</param>
        /// <param name="sourceQuery">The source query.</param>
        /// <param name="displayQuery">The display query.</param>
        public void Initialize(QuadriModel quadriModel, QuadriSelection sourceQuery, QuadriSelection displayQuery)
        {
            // InitializeSingleModelSelection rejects a null setupArgs, so default arguments are
            // always passed instead of null.
            FeatureQuerySetupArgs setupArgs = new FeatureQuerySetupArgs(null, null, false, false, null);

            this.InitializeSingleModelSelection(quadriModel, sourceQuery, displayQuery, setupArgs);
        }



        /// <summary>
        /// Occurs when a property changes in such a way that a rerdaw is needed.
        /// </summary>
        public event RedrawShowHide RedrawNeeded;

        /// <summary>
        /// Clears the grid setup stack and disposes all task grid setups.
        /// </summary>
        protected void ClearGridSetups()
        {
            // Each setup is disposed before the stack is emptied, so none is dropped without being
            // disposed.
            foreach (QueryGridSetupBase s in m_TaskGridSetupStack)
                s.Dispose();

            m_TaskGridSetupStack.Clear();
        }

        /// <summary>
        /// Clears all rows in the grid and clears the grid setup stack.
        /// </summary>
        public void Clear()
        {
            this.queryGrid1.Rows.Clear();

            this.ClearGridSetups();
        }

        public string FilterText
        {
            get
            {
                return this.m_FilterText;
            }
            set
            {
                // The value is passed on only when it changes. With no setup it is only stored.
                if (value != this.m_FilterText)
                {
                    this.m_FilterText = value;

                    if (this.m_TaskGridSetup != null)
                        this.m_TaskGridSetup.FilterText = value;
                }
            }
        }

        public void SelectTasksForSelectedObjects()
        {
            // Setups created in this class are always ShowHideTaskGridSetup. Any other type makes
            // this cast yield null and the call throw.
            if (this.m_TaskGridSetup != null)
            {
                (this.m_TaskGridSetup as ShowHideTaskGridSetup).SelectTasksForSelectedFeatures();
            }
        }




        /// <summary>
        /// Activates this instance.
        /// </summary>
        public void Activate()
        {
            this.m_TaskGridSetup?.Activate();
        }

        /// <summary>
        /// Gets a list of tool strip items for the features grid.
        /// </summary>
        /// <returns></returns>
        public List<ToolStripItem> GetToolStripItems()
        {
            List<ToolStripItem> toolItems = new List<ToolStripItem>(4);

            // Callers get null, not an empty list, when the control has not been initialized.
            if (this.m_TaskGridSetup == null)
                return null;

            foreach (GridColumn column in this.m_TaskGridSetup.GroupColumns)
            {
                // Every group column's Tag must hold a QueryGridColumnAttributes, or this cast
                // throws.
                QueryGridColumnAttributes attributes = (QueryGridColumnAttributes)column.Tag;

                ToolStripMenuItem item = new ToolStripMenuItem(string.Format(Resources.GroupByText, column.HeaderText),
                                                               attributes.ColumnImage);
                toolItems.Add(item);
                // The column is kept in Tag so that SelectToolsTripItem can read it back when the
                // item is picked.
                item.Tag = column;

                // Only the item for the current grouping column is shown as checked.
                item.Checked = (column == this.m_TaskGridSetup.GroupColumn);
            }

            return toolItems;
        }


        /// <summary>
        /// Selects the specified tool strip item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void SelectToolsTripItem(ToolStripItem item)
        {
            // Throws if no setup has been created yet. An item whose Tag is not a GridColumn sets
            // the grouping column to null.
            this.m_TaskGridSetup.GroupColumn = item.Tag as GridColumn;
        }

        /// <summary>
        /// Initializes the showhide control for a single model selection scenario with the specified model and selection.
        /// </summary>
        /// <param name="quadriModel">The quadri model.</param>
        /// <param name="sourceQuery">The source query, used to determine task types and features. I.E.e the working selection.</param>
        /// <param name="displayQuery">The display query.</param>
        /// <param name="setupArgs">The setup args.</param>
        public void InitializeSingleModelSelection(QuadriModel quadriModel, QuadriSelection sourceQuery,
            QuadriSelection displayQuery, FeatureQuerySetupArgs setupArgs)
        {
            if (quadriModel is null)
            {
                throw new ArgumentNullException(nameof(quadriModel));
            }
            if (sourceQuery is null)
            {
                throw new ArgumentNullException(nameof(sourceQuery));
            }
            if (displayQuery is null)
            {
                throw new ArgumentNullException(nameof(displayQuery));
            }
            if (setupArgs is null)
            {
                throw new ArgumentNullException(nameof(setupArgs));
            }

            // Clear grid setups.
            this.ClearGridSetups();

            this.m_QueryController = new SingleModelSelectionController(quadriModel, displayQuery,
                                                               setupArgs.UseProcessBasedSelection,
                                                               setupArgs.ReadOnlyMode);

            // A display query with no filter shows everything, so the controller starts with all
            // items selected.
            if (!displayQuery.ContainsFilter)
                this.m_QueryController.SelectAll = true;

            ModelQueryPair[] pairs = new ModelQueryPair[] { new ModelQueryPair(quadriModel, sourceQuery, true) };
            // Task grouping, sorting, view mode and hide-empty preferences are read from
            // FeatureQueryControlSettings, not from ServerFeatureQueryControlSettings.
            FeatureQueryControlSettings settings = FeatureQueryControlSettings.Default;

            // Create and apply task setup.
            this.m_TaskGridSetup = new ShowHideTaskGridSetup(this.queryGrid1, this.m_QueryController,
                pairs, setupArgs.ExcludedTaskTypes, setupArgs.ExcludedTasks, sourceQuery.ChoosenTaskDefinitionIds);
            this.m_TaskGridSetup.LoadContent();
            (this.m_TaskGridSetup as ShowHideTaskGridSetup).redraw += this.Redraw;

            QueryControlBase.ApplyGridSettings(this.m_TaskGridSetup, settings.TaskGrouping, settings.TaskGroupAscending,
                              settings.TaskSorting, settings.TaskViewMode, settings.TaskHideEmpty);

            // The stack owns the setup, so the next initialization or Clear disposes it.
            this.m_TaskGridSetupStack.Push(this.m_TaskGridSetup);
        }

        private void Redraw()
        {
            // Nothing happens when no handler is attached.
            this.RedrawNeeded?.Invoke();
        }
        public void SelectAll_Click()
        {
            this.m_TaskGridSetup?.CheckAll(false);
        }

        public void UnselectAll_Click()
        {
            this.m_TaskGridSetup?.UnCheckAll(false);
        }

        public void InvertSelection_Click()
        {
            this.m_TaskGridSetup?.InvertCheckAll(false);
        }

        public void CollapseAllGroups_Click()
        {
            // Collapsing and expanding do nothing until a setup exists.
            if (this.m_TaskGridSetup != null)
            {
                foreach (GridGroup group in this.m_TaskGridSetup.Grid.PrimaryGrid.Groups)
                    group.Expanded = false;
            }
        }

        public void ExpandAllGroups_Click()
        {
            if (this.m_TaskGridSetup != null)
            {
                foreach (GridGroup group in this.m_TaskGridSetup.Grid.PrimaryGrid.Groups)
                    group.Expanded = true;
            }
        }
    }
}
