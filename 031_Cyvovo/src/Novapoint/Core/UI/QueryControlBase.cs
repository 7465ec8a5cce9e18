using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandGrid;
using log4net;
using System.Reflection;
using Cyvovo.Novapoint.Core.UI.Properties;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core;
using Cyvovo.Core.UI;
using Cyvovo.Core.Selection;
using System.ComponentModel;

namespace Cyvovo.Novapoint.Core.UI
{
    using System.IO;


    public class QueryControlBase : UserControl
    {
        // Log4Net object
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public enum TabPages
        {
            Undefined,
            None,
            Tasks,
            FeatureTypes,
            Location
        }

        #region Public Methods and Properties

        public QueryControlBase()
        {
            InitializeComponent();
        }

        public TabPages ActivePage
        {
            get
            {
                return m_ActivePage;
            }
            set
            {
                // The m_PageUpdating guard stops re-entry: setting radioButton*.Checked below
                // raises radioButtons_CheckedChanged, which would assign ActivePage again
                // mid-update.
                if (value != m_ActivePage && !m_PageUpdating)
                {
                    m_ActivePage = value;
                    // Set before touching the radio buttons so the CheckedChanged events they
                    // raise are ignored until the flag is cleared at the end.
                    m_PageUpdating = true;

                    bool showDirection1Label = false; // Directions to show selected label at the bottom
                    bool showDirection2Label = false; // Directions to process-edit transient selection label at the bottom

                    bool showCheckboxAllGrid = false;
                    bool showDateOfInterest = false;

                    QueryGridSetupBase newGridSetup = null;
                    switch (m_ActivePage)
                    {
                        case TabPages.Tasks:
                            radioButtonTasks.Checked = true;
                            // Peek shows the deepest pushed sub-setup, so returning to a tab
                            // restores where the user navigated to; it throws if the stack is
                            // empty.
                            newGridSetup = m_TaskGridSetupStack.Peek();
                            break;
                        case TabPages.FeatureTypes:
                           
                                // ROS-9309
                                radioButtonFeatureTypes.Checked = true;
                                newGridSetup = m_FeaturesGridSetupStack.Peek();
                            
                            break;
                        case TabPages.Location:
                            radioButtonLocation.Checked = true;
                            newGridSetup = m_LocationGridSetup;
                            break;
                        // Undefined and None both land here: all tabs are unchecked, no grid setup
                        // is active, and the overview controls (select-all, date of interest,
                        // directions) are shown instead.
                        default: // No page is active (all pages are inactive)
                            /// %SP%Directions1Text
                            if (m_QueryController != null && !m_QueryController.ReadOnly)
                            {
                                // Only one of the two direction labels is shown, chosen by whether
                                // the query is process based; with no controller or a read-only
                                // one, neither is shown.
                                showDirection1Label = !m_QueryController.ProcessBasedQuery;
                                showDirection2Label = m_QueryController.ProcessBasedQuery;
                            }

                            /// %SP%ShowSelectAllCheckboxGrid
                            showCheckboxAllGrid = m_QueryController == null || !m_QueryController.ProcessBasedQuery;

                            /// %SP%ShowDateOfInterest
                            showDateOfInterest = m_QueryController != null;

                            radioButtonTasks.Checked = false;
                            radioButtonFeatureTypes.Checked = false;
                            radioButtonLocation.Checked = false;
                            break;
                    }

                    /// %SP%NewGridSetup
                    ActiveGridSetup = newGridSetup;

                    // The global attribute filter belongs to the feature-type tab only;
                    // radioButtonFeatureTypes.Checked was set in the switch above.
                    globalAttributeFilter.Visible = radioButtonFeatureTypes.Checked;

                    /// %SP%ShowSelectAllCheckboxGrid
                    checkBoxSelectAll.Visible = showCheckboxAllGrid;

                    /// %SP%Directions1Text
                    labelDirections.Visible = showDirection1Label;

                    /// %SP%Directions2Text
                    labelProcessBasedDirections.Visible = showDirection2Label;

                    panelDateOfInterest.Visible = showDateOfInterest;
                    
                    /// %SP%ShowSearchbar
                    tableLayoutPanelSearchbar.Visible = ActiveGridSetup != null;

                    /// %SP%ShowBottomControls
                    panelBottomControls.Visible = ActiveGridSetup != null;

                    /// %SP%ShowGridSelection
                    gridSelection.Visible = ActiveGridSetup != null;

                    /// %SP%ShowAddLocationShapeToolstripSplitButton
                    toolStripSplitButtonAddLocationShape.Visible = (value == TabPages.Location) ? true : false;

                    // Cleared before Focus so later tab changes are processed again.
                    m_PageUpdating = false;
                    textBoxSearch.Focus();
                }
            }
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Disposes every setup on both navigation stacks plus the location setup and empties them.
        /// Disposing unsubscribes their handlers from the data managers, so after this call no
        /// setup may be peeked or activated until new ones are pushed.
        /// </summary>
        protected void ClearGridSetups()
        {
            // Destroy setups in order to prevent leaking event handlers to the data managers
            foreach (QueryGridSetupBase setup in m_TaskGridSetupStack)
            {
                setup.Dispose();
            }

            foreach (QueryGridSetupBase setup in m_FeaturesGridSetupStack)
            {
                setup.Dispose();
            }

            if (m_LocationGridSetup != null)
            {
                m_LocationGridSetup.Dispose();
                m_LocationGridSetup = null;
            }

            m_TaskGridSetupStack.Clear();
            m_FeaturesGridSetupStack.Clear();
        }


        /// <summary>
        /// Hides a tab button permanently. Each page is processed only once because HashSet.Add
        /// returns false for a page already disabled.
        /// </summary>
        protected void DisabledTabPage(TabPages tabPage)
        {
            if (m_DisabledTabPages.Add(tabPage) == false)
            {
                return;
            }

            switch (tabPage)
            {
                case TabPages.Undefined:
                case TabPages.None:
                    // these are not cachable
                    break;
                case TabPages.Tasks:
                    /// %SP%VisibleTasks
                    radioButtonTasks.Visible = false;

                    // make its column narrow (zero width)
                    tableLayoutPanelTabButtons.ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, 0);
                    break;
                case TabPages.FeatureTypes:
                    /// %SP%VisibleFeatureTypes
                    radioButtonFeatureTypes.Visible = false;

                    // make its column narrow (zero width)
                    tableLayoutPanelTabButtons.ColumnStyles[1] = new ColumnStyle(SizeType.Absolute, 0);
                    break;
                case TabPages.Location:
                    /// %SP%VisibleLocation
                    radioButtonLocation.Visible = false;

                    // make its column narrow (zero width)
                    tableLayoutPanelTabButtons.ColumnStyles[2] = new ColumnStyle(SizeType.Absolute, 0);
                    break;
            }
        }
        #endregion

        #region Private Properties
        internal QueryGridSetupBase ActiveGridSetup
        {
            get
            {
                return m_ActiveGridSetup;
            }
            set
            {
                // Assigning the same setup again is a no-op, so Activate is not called twice on
                // one setup.
                if (value != m_ActiveGridSetup)
                {
                    if (m_ActiveGridSetup != null)
                    {
                        // The outgoing setup is deactivated before the new one is activated, so
                        // two setups are never active on the grid at once.
                        m_ActiveGridSetup.Deactivate();
                    }

                    m_ActiveGridSetup = value;
                    if (value != null)
                    {
                        value.Activate();
                        // Setting Text raises textBoxSearch_TextChanged, which writes the text
                        // back to the now-active setup's FilterText; this keeps the per-setup
                        // filter intact.
                        textBoxSearch.Text = value.FilterText;
                        textBoxSearch.Heading = string.Format(Resources.SearchBox_SearchText, value.Title);
                    }

                    UpdateGroupingUI(true);
                    UpdateSearchBarLeftButtons();
                    UpdateGroupHandlingButtons();
                }
            }
        }
        #endregion

        #region Private Methods
        private void UpdateSearchBarLeftButtons()
        {
            // The back button exists only for pushed sub-setups; the root setups are permanent and
            // have nothing to go back to.
            toolStripSearchBarLeft.Visible = ((m_ActiveGridSetup != null) && !m_ActiveGridSetup.IsPermanent);
            toolStripButtonBack.Visible = ((m_ActiveGridSetup != null) && !m_ActiveGridSetup.IsPermanent);

            if (toolStripButtonBack.Visible && (m_ActiveGridSetup != null))
            {
                toolStripButtonBack.Text = m_ActiveGridSetup.BackButtonText;
            }
        }

        /// <summary>
        /// Updates grouping UI.
        /// </summary>
        /// <param name="reloadMenuItems">
        /// Reloads grouping menu items with active items if set.
        /// Note that it should be done only either initializing or replacing grid setup.
        /// </param>
        private void UpdateGroupingUI(bool reloadMenuItems)
        {
            /// %SP%ShowNoGroupingItem
            menuItemNoGrouping.Visible = (m_ActiveGridSetup != null);

            // Rebuilding the items is only needed when the setup changes; when the menu merely
            // opens, only the check marks are refreshed below.
            if (reloadMenuItems)
            {
                contextMenuStripGridSetup.SuspendLayout();
                try
                {
                    // Remove old dynamic items
                    foreach (ToolStripItem menuItem in m_DynamicGroupingMenuItems)
                    {
                        // Dynamic items must be removed by reference from the menu, since the menu
                        // also holds fixed items that stay.
                        contextMenuStripGridSetup.Items.Remove(menuItem);
                    }

                    m_DynamicGroupingMenuItems.Clear();

                    // If have a grid, add new groupinf menu items.
                    if (m_ActiveGridSetup != null)
                    {
                        // Update grouping menu items (need only add active gridsetups items)
                        foreach (GridColumn column in m_ActiveGridSetup.GroupColumns)
                        {
                            // Every group column's Tag is assumed to be a
                            // QueryGridColumnAttributes; any other Tag throws on this cast.
                            QueryGridColumnAttributes qca = (QueryGridColumnAttributes)column.Tag;

                            /// %SP%CreateDynamicGroupingMenuItem
                            ToolStripMenuItem menuItem = new ToolStripMenuItem(
                                string.Format(Resources.GroupByText, column.HeaderText), qca.ColumnImage);

                            m_DynamicGroupingMenuItems.Add(menuItem);
                            menuItem.Tag = column;
                            menuItem.Checked = column == m_ActiveGridSetup.GroupColumn;

                            // Looked up each time because every insert shifts the separator's
                            // index; inserting at it keeps items in GroupColumns order just above
                            // the separator.
                            int index = contextMenuStripGridSetup.Items.IndexOf(toolStripSeparatorAfterGroups);
                            contextMenuStripGridSetup.Items.Insert(index, menuItem);
                        }
                    }
                }
                finally
                {
                    contextMenuStripGridSetup.ResumeLayout();
                }
            }

            if (m_ActiveGridSetup != null)
            {
                /// %SP%ShowNoGroupingItemAsChecked
                menuItemNoGrouping.Checked = (m_ActiveGridSetup.GroupColumn == null);

                foreach (ToolStripMenuItem menuItem in m_DynamicGroupingMenuItems.OfType<ToolStripMenuItem>())
                {
                    /// %SP%ShowDynamicGroupingMenuItemsAsCheckedIfApplicapable
                    menuItem.Checked = (menuItem.Tag == m_ActiveGridSetup.GroupColumn);
                }
            }
        }

        private void UpdateGroupHandlingButtons()
        {
            bool enable = ((m_ActiveGridSetup != null) && m_ActiveGridSetup.GroupColumn != null);
            /// %SP%ShowExpandAllGroupsButton
            toolStripButtonExpandAllGroups.Visible = enable;

            /// %SP%ShowCollapseAllGroupsButton
            toolStripButtonCollapseAllGroups.Visible = enable;
            toolStripSeparatorBeforeGroupButtons.Visible = enable;
        }

        internal void GridSetupPushSubSetup(QueryGridSetupBase parent, QueryGridSetupBase child)
        {
            // The child is pushed only when the parent is the top of one of the two stacks; a
            // request from a setup that is not on top is ignored.
            if (parent == m_TaskGridSetupStack.Peek())
            {
                m_TaskGridSetupStack.Push(child);
                // The child gets the same callback so it can push its own sub-setups, which lets
                // navigation nest to any depth.
                child.PushSubSetup = GridSetupPushSubSetup;
                // Pushed onto its stack even when another tab is showing; it becomes active the
                // next time that tab is opened, through Peek.
                if (m_ActivePage == TabPages.Tasks)
                {
                    ActiveGridSetup = child;
                }
            }
            else if (parent == m_FeaturesGridSetupStack.Peek())
            {
                m_FeaturesGridSetupStack.Push(child);
                child.PushSubSetup = GridSetupPushSubSetup;
                if (m_ActivePage == TabPages.FeatureTypes)
                {
                    ActiveGridSetup = child;
                }
            }
        }

        internal void UpdateUIWithActiveSelectionState()
        {
            /// ROS-9309: %SP%SetTasksTabImage
            radioButtonTasks.Image = m_QueryController.TaskSelectionInUse ? Resources.TasksTabChecked : Resources.TasksTabUnchecked;

            /// ROS-9309: %SP%SetFeaturesTabImage            
            radioButtonFeatureTypes.Image = m_QueryController.FeaturesSelectionInUse ? Resources.FeaturesTabChecked : Resources.FeaturesTabUnchecked;            

            /// ROS-9309: %SP%SetLocationTabImage
            radioButtonLocation.Image = m_QueryController.LocationSelectionUnUse ? Resources.LocationTabChecked : Resources.LocationTabUnchecked;            
            
            // In process-based queries the feature-type and location tabs can be used only after a
            // task selection exists.
            if (m_QueryController.ProcessBasedQuery) 
            {

                radioButtonFeatureTypes.Enabled = m_QueryController.TaskSelectionInUse;
                radioButtonLocation.Enabled = m_QueryController.TaskSelectionInUse;
            }
            DateTime? doi = m_QueryController.DateOfInterest;
            // An unchecked picker stands for "no date of interest"; Value is left unchanged in
            // that case.
            dateTimePickerDateOfInterest.Checked = doi.HasValue;
            if (doi.HasValue)
            {
                dateTimePickerDateOfInterest.Value = doi.Value;
            }
        }

        /// <summary>
        /// Returns true only when a sub-setup was popped, so callers can mark the key or mouse
        /// event handled. The root setup is never popped because Count must exceed 1.
        /// </summary>
        private bool NavigateBack()
        {
            switch (m_ActivePage)
            {
                case TabPages.Tasks:
                    if (m_TaskGridSetupStack.Count > 1)
                    {
                        // The popped setup is disposed so its handlers on the data managers are
                        // removed; it cannot be reused afterward.
                        m_TaskGridSetupStack.Pop().Dispose();
                        /// ROS-9300: %SP%NavigateBackTasks
                        ActiveGridSetup = m_TaskGridSetupStack.Peek();
                        return true;
                    }
                    break; // false
                case TabPages.FeatureTypes:
                    if (m_FeaturesGridSetupStack.Count > 1)
                    {
                        m_FeaturesGridSetupStack.Pop().Dispose();
                        /// ROS-9300: %SP%NavigateBackFeatureTypes
                        ActiveGridSetup = m_FeaturesGridSetupStack.Peek();
                        return true;
                    }
                    break; // false
            }
            return false;
        }

        /// <summary>
        /// Persists grouping, sorting, view mode and empty-row settings of the root task and
        /// feature-type setups, plus the control size. Each block is skipped when its setup is
        /// null, keeping the previously stored values.
        /// </summary>
        protected virtual void StoreSettings()
        {
            FeatureQueryControlSettings data = FeatureQueryControlSettings.Default;

            string grouping, sorting;
            bool groupAscending;
            QueryGridViewModes viewMode;
            bool hideEmpty;

            // ROS-9301: %SP%StoreSettings
            if (m_TaskGridSetup != null)
            {
                // Save task list settings
                GetGridSettings(m_TaskGridSetup, out grouping, out groupAscending, out sorting, out viewMode, out hideEmpty);

                data.TaskGrouping = grouping;
                data.TaskGroupAscending = groupAscending;
                data.TaskSorting = sorting;
                data.TaskViewMode = viewMode;
                data.TaskHideEmpty = hideEmpty;
            }

            if (m_FeatureTypeGridSetup != null)
            {
                // Save feature list settings
                GetGridSettings(m_FeatureTypeGridSetup, out grouping, out groupAscending, out sorting, out viewMode, out hideEmpty);

                data.FeatureTypeGrouping = grouping;
                data.FeatureTypeGroupAscending = groupAscending;
                data.FeatureTypeSorting = sorting;
                data.FeatureTypeViewMode = viewMode;
                data.FeatureTypeHideEmpty = hideEmpty;
            }

            data.DialogWidth = this.Width;
            data.DialogHeight = this.Height;

            // Save settings
            data.Save();
        }

        protected void OverrideDirections(string directions)
        {
            // Set directions
            labelDirections.Text = directions;
        }

        /// <summary>
        /// Inverse of GetGridSettings: hideEmpty maps to ShowEmptyRows = !hideEmpty on the way in,
        /// as it is negated on the way out.
        /// </summary>
        internal static void ApplyGridSettings(QueryGridSetupBase gridSetup, string groupColumn, bool groupAscending, 
                                                string sorting, QueryGridViewModes viewMode, bool hideEmpty)
        {
            gridSetup.SetGrouping(groupColumn, groupAscending);
            gridSetup.SetSorting(sorting);
            gridSetup.ViewMode = viewMode;
            gridSetup.ShowEmptyRows = !hideEmpty;
        }

        internal static void GetGridSettings(QueryGridSetupBase gridSetup, out string groupColumn, out bool groupAscending, 
                                            out string sorting, out QueryGridViewModes viewMode, out bool hideEmpty)
        {
            // No grouping is stored as an empty string; grouping is stored by column attribute
            // name rather than header text.
            groupColumn = gridSetup.GroupColumn != null ? ((QueryGridColumnAttributes)gridSetup.GroupColumn.Tag).Name : string.Empty;
            groupAscending = (gridSetup.GroupDirection == ListSortDirection.Ascending);
            sorting = gridSetup.GetSorting();
            viewMode = gridSetup.ViewMode;
            hideEmpty = !gridSetup.ShowEmptyRows;
        }
        #endregion

        #region Query-control interaction
        /// <summary>
        /// Update form enabled state according to query setup.
        /// </summary>
        internal void UpdateEnabledStates()
        {
            checkBoxSelectAll.Enabled = !m_QueryController.ReadOnly && !m_QueryController.ProcessBasedQuery;
            toolStripButtonSelectAll.Enabled = !m_QueryController.ReadOnly;
            toolStripButtonUnselectAll.Enabled = !m_QueryController.ReadOnly;
            toolStripButtonInvertSelection.Enabled = !m_QueryController.ReadOnly;
            toolStripSplitButtonAddLocationShape.Enabled = !m_QueryController.ReadOnly;
            // A date of interest cannot be set while select-all is on.
            dateTimePickerDateOfInterest.Enabled = !m_QueryController.ReadOnly && !m_QueryController.SelectAll;
        }

        internal void UpdateSelectButtonsVisibleStates(bool visible)
        {
            toolStripBottomButtons.Visible = visible;
        }

        /// <summary>
        /// Update form interactive state according to query controller object.
        /// </summary>
        internal void QueryControllerChanged(object sender, EventArgs e)
        {
            UpdateUIWithActiveSelectionState();
        }

        private void radioButtons_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                m_CheckedByPress = Control.MouseButtons != MouseButtons.None ? (RadioButton)sender : null;
            }
            if (radioButtonTasks.Checked)
            {
                ActivePage = TabPages.Tasks;
            }
            else if (radioButtonFeatureTypes.Checked)
            {
                ActivePage = TabPages.FeatureTypes;
            }
            else if (radioButtonLocation.Checked)
            {
                ActivePage = TabPages.Location;
            }
            else
            {
                ActivePage = TabPages.None;
            }
        }

        internal void MakeAllRadioButtonsVisible(bool visible)
        {
            radioButtonTasks.Visible = visible;
            radioButtonFeatureTypes.Visible = visible;
            radioButtonLocation.Visible = visible;
        }
        #endregion

        #region UI event handlers
        private void textBoxSearch_TextChanged(object sender, EventArgs e)
        {
            // The clear button appears only while there is text to clear.
            if (string.IsNullOrEmpty(textBoxSearch.Text))
            {
                /// %SP%UpdateClearSearchButton,Start
                toolStripButtonCancelSearch.Image = Resources.Search_Start_16;
                toolStripButtonCancelSearch.Visible = false;
            }
            else
            {
                /// %SP%UpdateClearSearchButton,Clear
                toolStripButtonCancelSearch.Image = Resources.Search_Clear_16;
                toolStripButtonCancelSearch.Visible = true;
            }

            if (m_ActiveGridSetup != null) 
            {
                m_ActiveGridSetup.FilterText = textBoxSearch.Text;
            }
        }

        public Size GetSizeFromSettings()
        {
            FeatureQueryControlSettings data = FeatureQueryControlSettings.Default;
            Size size = new Size(data.DialogWidth, data.DialogHeight);

            return size;
        }

        internal QueryGrid GridSelection
        {
            get { return gridSelection; }
        }


        internal CheckBox CheckBoxSelectAll
        {
            get 
            {
                return checkBoxSelectAll;
            }
        }

        internal DateTimePicker DateTimePickerDateOfInterest
        {
            get { return dateTimePickerDateOfInterest; }
        }

        private void toolStripButtonSelectAll_Click(object sender, EventArgs e)
        {
            if (m_ActiveGridSetup != null)
            {
                /// trigger: $CheckAll
                m_ActiveGridSetup.CheckAll(false);
            }
        }

        private void toolStripButtonUnselectAll_Click(object sender, EventArgs e)
        {
            if (m_ActiveGridSetup != null)
            {
                /// trigger: $UncheckAll
                m_ActiveGridSetup.UnCheckAll(false);
            }
        }

        private void toolStripButtonInvertSelection_Click(object sender, EventArgs e)
        {
            if (m_ActiveGridSetup != null)
            {
                /// trigger: $InvertCheckAll
                m_ActiveGridSetup.InvertCheckAll(false);
            }
        }

        private void toolStripButtonCollapseExpandAllGroups_Click(object sender, EventArgs e)
        {
            /// trigger: %SP%ExpandAllGroupsButton
            /// trigger: %SP%CollapseAllGroupsButton
            bool expand = sender == toolStripButtonExpandAllGroups;
            // Only groups of the primary grid are expanded or collapsed; one handler serves both
            // buttons, told apart by sender.
            foreach (GridGroup group in gridSelection.PrimaryGrid.Groups)
            {
                group.Expanded = expand;
            }
        }

        private void toolStripButtonBack_Click(object sender, EventArgs e)
        {
            /// trigger: %SP%ClickBackButton
            /// trigger: %SP%PressBackArrorKey
            NavigateBack();
        }

        private void toolStripButtonCancelSearch_Click(object sender, EventArgs e)
        {
            /// trigger: %SP%SearchBarRightCancelsearch
            textBoxSearch.Text = "";
        }

        private void contextMenuStripGridSetup_Opening(object sender, CancelEventArgs e)
        {
            // false keeps the dynamic items built when the setup was activated and only refreshes
            // their check marks.
            UpdateGroupingUI(false);

            if (m_ActiveGridSetup == null)
            {
                menuItemViewStyleCompact.Visible = false;
                menuItemViewStyleDetails.Visible = false;
                toolStripSeparatorAfterViewMode.Visible = false;
                menuItemHideEmptyRows.Visible = false;
            }
            else
            {
                menuItemViewStyleCompact.Visible = true;
                menuItemViewStyleCompact.Checked = m_ActiveGridSetup.ViewMode == QueryGridViewModes.Compact;
                menuItemViewStyleDetails.Visible = true;
                menuItemViewStyleDetails.Checked = m_ActiveGridSetup.ViewMode == QueryGridViewModes.Details;
                toolStripSeparatorAfterViewMode.Visible = true;

                /// ROS-9312
                menuItemHideEmptyRows.Visible = m_ActiveGridSetup.IsPermanent;
                menuItemHideEmptyRows.Checked = !m_ActiveGridSetup.ShowEmptyRows;
            }
        }

        private void contextMenuStripGridSetup_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (m_ActiveGridSetup != null)
            {
                if (e.ClickedItem == menuItemNoGrouping)
                {
                    /// trigger: %SP%generatedByDynamicGroupingMenuItems
                    m_ActiveGridSetup.GroupColumn = null;
                    UpdateGroupHandlingButtons();
                }
                else if (m_DynamicGroupingMenuItems.Contains(e.ClickedItem))
                {
                    /// trigger: %SP%DynamicGroupingMenuItems
                    GridColumn clickedColumn = e.ClickedItem.Tag as GridColumn;

                    // Toggle if sorting is same, otherwise reset to ascending
                    if (m_ActiveGridSetup.GroupColumn == clickedColumn)
                    {
                        if (clickedColumn != null)
                        {
                            /// trigger: GroupingDirectionItem: (m_ActiveGridSetup.GroupDirection == ListSortDirection.Ascending) 
                            m_ActiveGridSetup.GroupDirection = (m_ActiveGridSetup.GroupDirection == ListSortDirection.Ascending)
                                ? ListSortDirection.Descending
                                : ListSortDirection.Ascending;
                        } 
                    }
                    else
                    {
                        m_ActiveGridSetup.GroupColumn = clickedColumn;
                        m_ActiveGridSetup.GroupDirection = ListSortDirection.Ascending;
                    }

                    UpdateGroupHandlingButtons();
                }
                else if (e.ClickedItem == menuItemViewStyleCompact)
                {
                    /// ROS-9310: %SP%SetViewStyleCompact
                    m_ActiveGridSetup.ViewMode = QueryGridViewModes.Compact;
                }
                else if (e.ClickedItem == menuItemViewStyleDetails)
                {
                    /// ROS-9310: %SP%SetViewStyleDetails
                    m_ActiveGridSetup.ViewMode = QueryGridViewModes.Details;
                }
                else if (e.ClickedItem == menuItemHideEmptyRows)
                {
                    /// ROS-9312: %SP%ToggleHideEmptyColumns
                    m_ActiveGridSetup.ShowEmptyRows = !m_ActiveGridSetup.ShowEmptyRows;
                }
            }
        }

        private void checkBoxSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            m_Log.DebugFormat("checkBoxSelectAll_CheckedChanged ({0})", checkBoxSelectAll.Checked);

            // SelectAll is written to the controller only while the checkbox is enabled;
            // UpdateEnabledStates disables it for read-only and process-based queries, so
            // programmatic changes then only update the UI.
            if (checkBoxSelectAll.Enabled)
            {
                /// %SP%checkBoxSelectAll_CheckedChanged
                m_QueryController.SelectAll = checkBoxSelectAll.Checked;
            }

            if (checkBoxSelectAll.Checked == true)
            {
                // Turning select-all on closes any open tab and locks the tabs and date picker,
                // because the selection no longer depends on them.
                ActivePage = TabPages.None;

                /// %SP%SelectAllCheckedRadioTabsDisabled
                radioButtonTasks.Enabled = false;
                radioButtonFeatureTypes.Enabled = false;
                radioButtonLocation.Enabled = false;
                dateTimePickerDateOfInterest.Enabled = false;
            }
            else
            {
                /// %SP%SelectAllOffRadioTabsEnabled
                radioButtonTasks.Enabled = true;
                radioButtonFeatureTypes.Enabled = true;
                radioButtonLocation.Enabled = true;
                dateTimePickerDateOfInterest.Enabled = !m_QueryController.ReadOnly;
            }
        }

        private void radioButtons_Click(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            // A Tag set by PrepareUncheckTabButtons means the button was already checked when
            // pressed, so this click unchecks the tab. Undefined is used because it differs from
            // any page and so always passes the change check in ActivePage.
            if (rb.Tag != null)
            {
                /// %SP%UncheckTabAvailable
                ActivePage = TabPages.Undefined; // Invalid TabPage (can be also None)            
            }
        }

        private void dateTimePickerDateOfInterest_ValueChanged(object sender, EventArgs e)
        {
            if (m_QueryController.ReadOnly)
            {
                return;
            }

            m_Log.DebugFormat("dateTimePickerDateOfInterest_ValueChanged [Checked: {0}, Value: {1}]",
                dateTimePickerDateOfInterest.Checked, dateTimePickerDateOfInterest.Value);

            // Only user changes on an enabled picker reach the controller; an unchecked picker
            // clears the date of interest to null.
            if (dateTimePickerDateOfInterest.Enabled)
            {
                /// %SP%DateTimePickerDateOfInterestValueChanged
                m_QueryController.DateOfInterest = dateTimePickerDateOfInterest.Checked ? dateTimePickerDateOfInterest.Value : new DateTime?(); 
            }
        }

        /// <summary>
        /// Called from MouseDown and Space KeyDown, which come before the Click event, to record
        /// whether the button was checked before the press; the radio button's own checked state
        /// cannot show this once Click fires.
        /// </summary>
        private void PrepareUncheckTabButtons(RadioButton rb)
        {
            // Reset all tags
            /// %SP%ResetTags
            radioButtonTasks.Tag = null;
            radioButtonFeatureTypes.Tag = null;
            radioButtonLocation.Tag = null;

            // Prepare an uncheck so that click can be distinguished 
            if (rb.Checked)
            {
                /// %SP%PreparePotentialUncheck
                rb.Tag = 1;
            }
        }

        private void radioButtons_MouseDown(object sender, MouseEventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            // Under Mono a radio button checks itself as the press gives it the focus, before this
            // handler: it was not checked before the press, so the press is no uncheck.
            if (rb == m_CheckedByPress)
            {
                m_CheckedByPress = null;
                radioButtonTasks.Tag = radioButtonFeatureTypes.Tag = radioButtonLocation.Tag = null;
                return;
            }
            PrepareUncheckTabButtons(rb);
        }

        private void radioButtons_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                RadioButton rb = (RadioButton)sender;
                PrepareUncheckTabButtons(rb);
            }
        }

        private void gridSelection_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                // XButton1 is the mouse's back button, giving the same action as the back arrow.
                case MouseButtons.XButton1:     // Back Button
                    /// trigger: %SP%NavigateBackMouse
                    NavigateBack();
                    break;
            }
        }

        private void gridSelection_NavigateBack(object sender, HandledEventArgs e)
        {
            /// trigger: %SP%NavigateBackArrowKey
            e.Handled = NavigateBack();
        }
        private void toolStripButtonAddLocationShape_Click(object sender, EventArgs e)
        {
            /// ROS-10286: %SP%PolygonLocationButtonInteraction
            m_LocationGridSetup.StartNewLocationPolygonInteraction();
        }

        private void toolStripSplitButtonAddLocationCircleShape_Click(object sender, EventArgs e)
        {
            /// ROS-10286: %SP%CircleLocationButtonInteraction
            m_LocationGridSetup.StartNewLocationCircleInteraction();
        }

        private void addLocationShapeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Show FileDialog to select the a file containing the shape to add
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.Filter = Resources.LocationShape_DialogFilter;

            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                // Get shape from file, parse it.
                bool inverseContainment = false;
                Polygon2D shape = new Polygon2D();

                // Each line with at least two fields split on tab or semicolon becomes a vertex, X
                // then Y. A line that is exactly "-" marks the shape as inverse containment. Other
                // lines are skipped, and the resulting shape may have fewer than three points.
                using (StreamReader file = new StreamReader(ofd.FileName))
                {
                    string line = file.ReadLine();
                    while (line != null)
                    {
                        string[] parts = line.Split(new char[] { '\t', ';' }, StringSplitOptions.RemoveEmptyEntries);

                        if (parts.Length >= 2)
                        {
                            // NumberStyles.Integer accepts only integer text with an optional
                            // sign; a value like "12.5" throws FormatException, which is not
                            // caught here.
                            Point2D point = new Point2D(double.Parse(parts[0], NumberStyles.Integer), double.Parse(parts[1], NumberStyles.Integer));
                            shape.Add(point);
                        }
                        else if (line.Equals("-"))
                        {
                            inverseContainment = true;
                        }
                        line = file.ReadLine();
                    }
                }

                // Add new location selection to the selection provider
                m_QueryController.AddLocationFreeShape(shape, inverseContainment);
            }
        }

        internal static void EnsureRectInside(ref Rectangle rect, Rectangle target)
        {
            // Shift the rectangle left or up only when it sticks out past the target's right or
            // bottom edge; System.Math.Min(0, ...) never moves it right or down. Example: a rect at X=90
            // with Width=30 in a target spanning 0..100 moves by -20 to X=70.
            rect.Offset(System.Math.Min(0, target.Right - rect.Right), System.Math.Min(0, target.Bottom - rect.Bottom));

            // Clamp the left and top edges after the shift, so a rect larger than the target ends
            // up aligned to its top-left corner and overflows right/bottom instead.
            if (rect.X < target.X)
            {
                rect.X = target.X;
            }
            if (rect.Y < target.Y)
            {
                rect.Y = target.Y;
            }
        }

        private void toolStripButtonAddAoi_Click(object sender, EventArgs e)
        {
            Polygon2D aoi = GetAreaOfInterestFromModel();
            // Fewer than three points cannot enclose an area, so nothing is added.
            if (aoi == null || aoi.Count < 3)
            {
                return;
            }

            // The points go into a new polygon so the selection does not share the model's
            // area-of-interest instance.
            Polygon2D aoi2Copy = new Polygon2D();
            aoi2Copy.AddRange(aoi);
            m_QueryController.AddLocationFreeShape(aoi2Copy, false);
        }

        private static Polygon2D GetAreaOfInterestFromModel()
        {
            var dataModel = ApplicationBase.DataManager.ActiveModel;
            var quadriModel = dataModel as QuadriModel;
            // Only a QuadriModel has an area of interest; any other or no active model yields
            // null.
            return quadriModel != null ? quadriModel.Information.AreaOfInterest : null;
        }
      

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Settings are stored before ClearGridSetups, because saving reads m_TaskGridSetup
                // and m_FeatureTypeGridSetup while they are still alive.
                StoreSettings();

                ClearGridSetups();

       
                /// ROS-8191: %SP%DisposeFeatureQueryController
                if (m_QueryController != null)
                {
                    m_QueryController.Dispose();
                    m_QueryController = null;
                }

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryControlBase));
            this.tableLayoutPanelTabButtons = new System.Windows.Forms.TableLayoutPanel();
            this.panelDateOfInterest = new System.Windows.Forms.Panel();
            this.labelDoiInfo = new System.Windows.Forms.Label();
            this.labelDateOfInterest = new System.Windows.Forms.Label();
            this.dateTimePickerDateOfInterest = new System.Windows.Forms.DateTimePicker();
            this.labelProcessBasedDirections = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.gridSelection = new Cyvovo.Novapoint.Core.UI.QueryGrid();
            this.radioButtonLocation = new System.Windows.Forms.RadioButton();
            this.radioButtonTasks = new System.Windows.Forms.RadioButton();
            this.radioButtonFeatureTypes = new System.Windows.Forms.RadioButton();
            this.panelBottomControls = new System.Windows.Forms.Panel();
            this.toolStripBottomButtons = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSelectAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnselectAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonInvertSelection = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorBeforeGroupButtons = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonExpandAllGroups = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCollapseAllGroups = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanelSearchbar = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripSearchBarLeft = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonBack = new System.Windows.Forms.ToolStripButton();
            this.textBoxSearch = new Cyvovo.Core.UI.LabeledTextBox();
            this.toolStripSearchBarRight = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCancelSearch = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButtonAddLocationShape = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItemAddLocationShape = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddLocationCircleShape = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopyLocationFromAOI = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButtonViewSetup = new System.Windows.Forms.ToolStripDropDownButton();
            this.contextMenuStripGridSetup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemNoGrouping = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorAfterGroups = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemViewStyleCompact = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemViewStyleDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorAfterViewMode = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemHideEmptyRows = new System.Windows.Forms.ToolStripMenuItem();
            this.addLocationShapeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelDirections = new System.Windows.Forms.Label();
            this.checkBoxSelectAll = new System.Windows.Forms.CheckBox();
            this.globalAttributeFilter = new Cyvovo.Novapoint.Core.UI.GlobalFeatureTypeFilterControl();
            this.searchAndGlobalFilterLayout = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelTabButtons.SuspendLayout();
            this.panelDateOfInterest.SuspendLayout();
            this.panelBottomControls.SuspendLayout();
            this.toolStripBottomButtons.SuspendLayout();
            this.tableLayoutPanelSearchbar.SuspendLayout();
            this.toolStripSearchBarLeft.SuspendLayout();
            this.toolStripSearchBarRight.SuspendLayout();
            this.contextMenuStripGridSetup.SuspendLayout();
            this.globalAttributeFilter.SuspendLayout();
            this.searchAndGlobalFilterLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelTabButtons
            // 
            this.tableLayoutPanelTabButtons.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanelTabButtons, "tableLayoutPanelTabButtons");
            this.tableLayoutPanelTabButtons.Controls.Add(this.panelDateOfInterest, 0, 5);
            this.tableLayoutPanelTabButtons.Controls.Add(this.labelProcessBasedDirections, 0, 4);
            this.tableLayoutPanelTabButtons.Controls.Add(this.buttonClose, 2, 7);
            this.tableLayoutPanelTabButtons.Controls.Add(this.gridSelection, 0, 6);
            this.tableLayoutPanelTabButtons.Controls.Add(this.radioButtonLocation, 2, 0);
            this.tableLayoutPanelTabButtons.Controls.Add(this.radioButtonTasks, 0, 0);
            this.tableLayoutPanelTabButtons.Controls.Add(this.radioButtonFeatureTypes, 1, 0);
            this.tableLayoutPanelTabButtons.Controls.Add(this.panelBottomControls, 0, 7);
            this.tableLayoutPanelTabButtons.Controls.Add(this.searchAndGlobalFilterLayout, 0, 2);
            this.tableLayoutPanelTabButtons.Controls.Add(this.labelDirections, 0, 3);
            this.tableLayoutPanelTabButtons.Controls.Add(this.checkBoxSelectAll, 0, 1);
            this.tableLayoutPanelTabButtons.Name = "tableLayoutPanelTabButtons";
            // 
            // searchAndGlobalFilterLayout
            // 
            searchAndGlobalFilterLayout.Dock = DockStyle.Fill;
            searchAndGlobalFilterLayout.BackColor = System.Drawing.SystemColors.Control;
            this.searchAndGlobalFilterLayout.Controls.Add(this.tableLayoutPanelSearchbar, 0, 0);
            this.searchAndGlobalFilterLayout.Controls.Add(this.globalAttributeFilter,0, 1);
            this.searchAndGlobalFilterLayout.ColumnCount = 1;
            this.searchAndGlobalFilterLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.searchAndGlobalFilterLayout.Dock = DockStyle.Fill;
            this.searchAndGlobalFilterLayout.Location = new Point(0, 0);
            this.searchAndGlobalFilterLayout.Name = "searchAndGlobalFilterLayout";
            this.searchAndGlobalFilterLayout.RowCount = 2;
            this.searchAndGlobalFilterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.searchAndGlobalFilterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.searchAndGlobalFilterLayout.TabIndex = 99;
            searchAndGlobalFilterLayout.AutoSize = true;
            searchAndGlobalFilterLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelTabButtons.SetColumnSpan(this.searchAndGlobalFilterLayout, 3);

            // 
            // globalAttributeFilter
            // 
            this.globalAttributeFilter.Dock = DockStyle.Fill;
            this.globalAttributeFilter.BackColor = System.Drawing.SystemColors.Control;
            // 
            // panelDateOfInterest
            // 
            resources.ApplyResources(this.panelDateOfInterest, "panelDateOfInterest");
            this.tableLayoutPanelTabButtons.SetColumnSpan(this.panelDateOfInterest, 3);
            this.panelDateOfInterest.Controls.Add(this.labelDoiInfo);
            this.panelDateOfInterest.Controls.Add(this.labelDateOfInterest);
            this.panelDateOfInterest.Controls.Add(this.dateTimePickerDateOfInterest);
            this.panelDateOfInterest.Name = "panelDateOfInterest";
            // 
            // labelDoiInfo
            // 
            resources.ApplyResources(this.labelDoiInfo, "labelDoiInfo");
            this.labelDoiInfo.Name = "labelDoiInfo";
            // 
            // labelDateOfInterest
            // 
            resources.ApplyResources(this.labelDateOfInterest, "labelDateOfInterest");
            this.labelDateOfInterest.Name = "labelDateOfInterest";
            // 
            // dateTimePickerDateOfInterest
            // 
            this.dateTimePickerDateOfInterest.Checked = false;
            resources.ApplyResources(this.dateTimePickerDateOfInterest, "dateTimePickerDateOfInterest");
            this.dateTimePickerDateOfInterest.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerDateOfInterest.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateTimePickerDateOfInterest.Name = "dateTimePickerDateOfInterest";
            this.dateTimePickerDateOfInterest.ShowCheckBox = true;
            this.dateTimePickerDateOfInterest.ValueChanged += new System.EventHandler(this.dateTimePickerDateOfInterest_ValueChanged);
            // 
            // labelProcessBasedDirections
            // 
            resources.ApplyResources(this.labelProcessBasedDirections, "labelProcessBasedDirections");
            this.tableLayoutPanelTabButtons.SetColumnSpan(this.labelProcessBasedDirections, 3);
            this.labelProcessBasedDirections.Name = "labelProcessBasedDirections";
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // gridSelection
            // 
            this.gridSelection.ActiveSetup = null;
            this.gridSelection.AllowGroupCollapse = true;
            resources.ApplyResources(this.gridSelection, "gridSelection");
            this.gridSelection.CheckBoxes = true;
            this.gridSelection.CheckboxesGray = false;
            this.tableLayoutPanelTabButtons.SetColumnSpan(this.gridSelection, 3);
            this.gridSelection.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridSelection.Name = "gridSelection";
            this.gridSelection.ParentRowDoubleClick = ParentRowDoubleClickBehavior.UpAndDown;
            this.gridSelection.RowHighlightType = RowHighlightType.Cells;
            this.gridSelection.NavigateBack += new System.ComponentModel.HandledEventHandler(this.gridSelection_NavigateBack);
            this.gridSelection.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridSelection_MouseClick);
            // 
            // radioButtonLocation
            // 
            resources.ApplyResources(this.radioButtonLocation, "radioButtonLocation");
            this.radioButtonLocation.Name = "radioButtonLocation";
            this.radioButtonLocation.UseVisualStyleBackColor = true;
            this.radioButtonLocation.CheckedChanged += new System.EventHandler(this.radioButtons_CheckedChanged);
            this.radioButtonLocation.Click += new System.EventHandler(this.radioButtons_Click);
            this.radioButtonLocation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButtons_KeyDown);
            this.radioButtonLocation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButtons_MouseDown);
            // 
            // radioButtonTasks
            // 
            resources.ApplyResources(this.radioButtonTasks, "radioButtonTasks");
            this.radioButtonTasks.FlatAppearance.BorderSize = 0;
            this.radioButtonTasks.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.MenuHighlight;
            this.radioButtonTasks.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.radioButtonTasks.Name = "radioButtonTasks";
            this.radioButtonTasks.UseVisualStyleBackColor = true;
            this.radioButtonTasks.CheckedChanged += new System.EventHandler(this.radioButtons_CheckedChanged);
            this.radioButtonTasks.Click += new System.EventHandler(this.radioButtons_Click);
            this.radioButtonTasks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButtons_KeyDown);
            this.radioButtonTasks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButtons_MouseDown);
            // 
            // radioButtonFeatureTypes
            // 
            resources.ApplyResources(this.radioButtonFeatureTypes, "radioButtonFeatureTypes");
            this.radioButtonFeatureTypes.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.FeatureTypes;
            this.radioButtonFeatureTypes.Name = "radioButtonFeatureTypes";
            this.radioButtonFeatureTypes.UseVisualStyleBackColor = true;
            this.radioButtonFeatureTypes.CheckedChanged += new System.EventHandler(this.radioButtons_CheckedChanged);
            this.radioButtonFeatureTypes.Click += new System.EventHandler(this.radioButtons_Click);
            this.radioButtonFeatureTypes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButtons_KeyDown);
            this.radioButtonFeatureTypes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButtons_MouseDown);
            // 
            // panelBottomControls
            // 
            resources.ApplyResources(this.panelBottomControls, "panelBottomControls");
            this.tableLayoutPanelTabButtons.SetColumnSpan(this.panelBottomControls, 2);
            this.panelBottomControls.Controls.Add(this.toolStripBottomButtons);
            this.panelBottomControls.Name = "panelBottomControls";
            // 
            // toolStripBottomButtons
            // 
            resources.ApplyResources(this.toolStripBottomButtons, "toolStripBottomButtons");
            this.toolStripBottomButtons.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStripBottomButtons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripBottomButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSelectAll,
            this.toolStripButtonUnselectAll,
            this.toolStripButtonInvertSelection,
            this.toolStripSeparatorBeforeGroupButtons,
            this.toolStripButtonExpandAllGroups,
            this.toolStripButtonCollapseAllGroups});
            this.toolStripBottomButtons.Name = "toolStripBottomButtons";
            this.toolStripBottomButtons.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // toolStripButtonSelectAll
            // 
            this.toolStripButtonSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonSelectAll, "toolStripButtonSelectAll");
            this.toolStripButtonSelectAll.Name = "toolStripButtonSelectAll";
            this.toolStripButtonSelectAll.Click += new System.EventHandler(this.toolStripButtonSelectAll_Click);
            // 
            // toolStripButtonUnselectAll
            // 
            this.toolStripButtonUnselectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonUnselectAll, "toolStripButtonUnselectAll");
            this.toolStripButtonUnselectAll.Name = "toolStripButtonUnselectAll";
            this.toolStripButtonUnselectAll.Click += new System.EventHandler(this.toolStripButtonUnselectAll_Click);
            // 
            // toolStripButtonInvertSelection
            // 
            this.toolStripButtonInvertSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonInvertSelection, "toolStripButtonInvertSelection");
            this.toolStripButtonInvertSelection.Name = "toolStripButtonInvertSelection";
            this.toolStripButtonInvertSelection.Click += new System.EventHandler(this.toolStripButtonInvertSelection_Click);
            // 
            // toolStripSeparatorBeforeGroupButtons
            // 
            this.toolStripSeparatorBeforeGroupButtons.Name = "toolStripSeparatorBeforeGroupButtons";
            resources.ApplyResources(this.toolStripSeparatorBeforeGroupButtons, "toolStripSeparatorBeforeGroupButtons");
            // 
            // toolStripButtonExpandAllGroups
            // 
            this.toolStripButtonExpandAllGroups.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonExpandAllGroups, "toolStripButtonExpandAllGroups");
            this.toolStripButtonExpandAllGroups.Name = "toolStripButtonExpandAllGroups";
            this.toolStripButtonExpandAllGroups.Click += new System.EventHandler(this.toolStripButtonCollapseExpandAllGroups_Click);
            // 
            // toolStripButtonCollapseAllGroups
            // 
            this.toolStripButtonCollapseAllGroups.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonCollapseAllGroups, "toolStripButtonCollapseAllGroups");
            this.toolStripButtonCollapseAllGroups.Name = "toolStripButtonCollapseAllGroups";
            this.toolStripButtonCollapseAllGroups.Click += new System.EventHandler(this.toolStripButtonCollapseExpandAllGroups_Click);
            // 
            // tableLayoutPanelSearchbar
            // 
            resources.ApplyResources(this.tableLayoutPanelSearchbar, "tableLayoutPanelSearchbar");
            this.tableLayoutPanelTabButtons.SetColumnSpan(this.tableLayoutPanelSearchbar, 3);
            this.tableLayoutPanelSearchbar.Controls.Add(this.toolStripSearchBarLeft, 0, 0);
            this.tableLayoutPanelSearchbar.Controls.Add(this.textBoxSearch, 1, 0);
            this.tableLayoutPanelSearchbar.Controls.Add(this.toolStripSearchBarRight, 2, 0);
            this.tableLayoutPanelSearchbar.Name = "tableLayoutPanelSearchbar";
            // 
            // toolStripSearchBarLeft
            // 
            resources.ApplyResources(this.toolStripSearchBarLeft, "toolStripSearchBarLeft");
            this.toolStripSearchBarLeft.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripSearchBarLeft.CanOverflow = false;
            this.toolStripSearchBarLeft.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStripSearchBarLeft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripSearchBarLeft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonBack});
            this.toolStripSearchBarLeft.Name = "toolStripSearchBarLeft";
            this.toolStripSearchBarLeft.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // toolStripButtonBack
            // 
            this.toolStripButtonBack.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.BackArrow;
            resources.ApplyResources(this.toolStripButtonBack, "toolStripButtonBack");
            this.toolStripButtonBack.Name = "toolStripButtonBack";
            this.toolStripButtonBack.Click += new System.EventHandler(this.toolStripButtonBack_Click);
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxSearch, "textBoxSearch");
            this.textBoxSearch.ErrorColor = System.Drawing.Color.LightPink;
            this.textBoxSearch.ErrorText = "";
            this.textBoxSearch.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxSearch.Heading = "Search Tasks";
            this.textBoxSearch.HeadingColor = System.Drawing.Color.Gray;
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.TextAsDouble = 0;
            this.textBoxSearch.TextAsInt = 0;
            this.textBoxSearch.TextAsInt32 = 0;
            this.textBoxSearch.TextAsInt64 = ((long)(0));
            this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
            // 
            // toolStripSearchBarRight
            // 
            resources.ApplyResources(this.toolStripSearchBarRight, "toolStripSearchBarRight");
            this.toolStripSearchBarRight.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripSearchBarRight.CanOverflow = false;
            this.toolStripSearchBarRight.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStripSearchBarRight.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripSearchBarRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCancelSearch,
            this.toolStripSplitButtonAddLocationShape,
            this.toolStripDropDownButtonViewSetup});
            this.toolStripSearchBarRight.Name = "toolStripSearchBarRight";
            this.toolStripSearchBarRight.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // toolStripButtonCancelSearch
            // 
            this.toolStripButtonCancelSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCancelSearch.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.Search_Start_16;
            resources.ApplyResources(this.toolStripButtonCancelSearch, "toolStripButtonCancelSearch");
            this.toolStripButtonCancelSearch.Name = "toolStripButtonCancelSearch";
            this.toolStripButtonCancelSearch.Click += new System.EventHandler(this.toolStripButtonCancelSearch_Click);
            // 
            // toolStripSplitButtonAddLocationShape
            // 
            this.toolStripSplitButtonAddLocationShape.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonAddLocationShape.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddLocationShape,
            this.toolStripMenuItemAddLocationCircleShape,
            this.toolStripMenuItemCopyLocationFromAOI});
            this.toolStripSplitButtonAddLocationShape.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AddShape_16;
            resources.ApplyResources(this.toolStripSplitButtonAddLocationShape, "toolStripSplitButtonAddLocationShape");
            this.toolStripSplitButtonAddLocationShape.Name = "toolStripSplitButtonAddLocationShape";
            this.toolStripSplitButtonAddLocationShape.ButtonClick += new System.EventHandler(this.toolStripButtonAddLocationShape_Click);
            // 
            // toolStripMenuItemAddLocationShape
            // 
            this.toolStripMenuItemAddLocationShape.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AddShape_16;
            resources.ApplyResources(this.toolStripMenuItemAddLocationShape, "toolStripMenuItemAddLocationShape");
            this.toolStripMenuItemAddLocationShape.Name = "toolStripMenuItemAddLocationShape";
            this.toolStripMenuItemAddLocationShape.Click += new System.EventHandler(this.toolStripButtonAddLocationShape_Click);
            // 
            // toolStripMenuItemAddLocationCircleShape
            // 
            resources.ApplyResources(this.toolStripMenuItemAddLocationCircleShape, "toolStripMenuItemAddLocationCircleShape");
            this.toolStripMenuItemAddLocationCircleShape.Name = "toolStripMenuItemAddLocationCircleShape";            
            this.toolStripMenuItemAddLocationCircleShape.Click += new System.EventHandler(this.toolStripSplitButtonAddLocationCircleShape_Click);
            // 
            // toolStripMenuItemCopyLocationFromAOI
            // 
            this.toolStripMenuItemCopyLocationFromAOI.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AoiShape_16;
            resources.ApplyResources(this.toolStripMenuItemCopyLocationFromAOI, "toolStripMenuItemCopyLocationFromAOI");
            this.toolStripMenuItemCopyLocationFromAOI.Name = "toolStripMenuItemCopyLocationFromAOI";
            this.toolStripMenuItemCopyLocationFromAOI.Click += new System.EventHandler(this.toolStripButtonAddAoi_Click);
            // 
            // toolStripDropDownButtonViewSetup
            // 
            this.toolStripDropDownButtonViewSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButtonViewSetup.DropDown = this.contextMenuStripGridSetup;
            resources.ApplyResources(this.toolStripDropDownButtonViewSetup, "toolStripDropDownButtonViewSetup");
            this.toolStripDropDownButtonViewSetup.Name = "toolStripDropDownButtonViewSetup";
            // 
            // contextMenuStripViewStyle
            // 
            this.contextMenuStripGridSetup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemNoGrouping,
            this.toolStripSeparatorAfterGroups,
            this.menuItemViewStyleCompact,
            this.menuItemViewStyleDetails,
            this.toolStripSeparatorAfterViewMode,
            this.menuItemHideEmptyRows,
            this.addLocationShapeToolStripMenuItem});
            this.contextMenuStripGridSetup.Name = "contextMenuStripViewStyle";
             resources.ApplyResources(this.contextMenuStripGridSetup, "contextMenuStripGridSetup");
            this.contextMenuStripGridSetup.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripGridSetup_Opening);
            this.contextMenuStripGridSetup.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripGridSetup_ItemClicked);
            // 
            // menuItemNoGrouping
            // 
            this.menuItemNoGrouping.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.QueryListing_NoGrouping_16;
            this.menuItemNoGrouping.Name = "menuItemNoGrouping";
            resources.ApplyResources(this.menuItemNoGrouping, "menuItemNoGrouping");
            // 
            // toolStripSeparatorAfterGroups
            // 
            this.toolStripSeparatorAfterGroups.Name = "toolStripSeparatorAfterGroups";
             resources.ApplyResources(this.toolStripSeparatorAfterGroups, "toolStripSeparatorAfterGroups");
            // 
            // menuItemViewStyleCompact
            // 
            this.menuItemViewStyleCompact.Checked = true;
            this.menuItemViewStyleCompact.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuItemViewStyleCompact.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.Compact_16;
            this.menuItemViewStyleCompact.Name = "menuItemViewStyleCompact";
            resources.ApplyResources(this.menuItemViewStyleCompact, "menuItemViewStyleCompact");
            // 
            // menuItemViewStyleDetails
            // 
            this.menuItemViewStyleDetails.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.Details_16;
            this.menuItemViewStyleDetails.Name = "menuItemViewStyleDetails";
            resources.ApplyResources(this.menuItemViewStyleDetails, "menuItemViewStyleDetails");
            // 
            // toolStripSeparatorAfterViewMode
            // 
            this.toolStripSeparatorAfterViewMode.Name = "toolStripSeparatorAfterViewMode";
            resources.ApplyResources(this.toolStripSeparatorAfterViewMode, "toolStripSeparatorAfterViewMode");
            // 
            // menuItemHideEmptyRows
            // 
            this.menuItemHideEmptyRows.Checked = true;
            this.menuItemHideEmptyRows.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuItemHideEmptyRows.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.QueryListing_ShowHideEmptyItems_16;
            this.menuItemHideEmptyRows.Name = "menuItemHideEmptyRows";
            resources.ApplyResources(this.menuItemHideEmptyRows, "menuItemHideEmptyRows");
            // 
            // addLocationShapeToolStripMenuItem
            // 
            this.addLocationShapeToolStripMenuItem.Name = "addLocationShapeToolStripMenuItem";
            resources.ApplyResources(this.addLocationShapeToolStripMenuItem, "addLocationShapeToolStripMenuItem");
            this.addLocationShapeToolStripMenuItem.Click += new System.EventHandler(this.addLocationShapeToolStripMenuItem_Click);
            // 
            // labelDirections
            // 
            resources.ApplyResources(this.labelDirections, "labelDirections");
            this.tableLayoutPanelTabButtons.SetColumnSpan(this.labelDirections, 3);
            this.labelDirections.Name = "labelDirections";
            // 
            // checkBoxSelectAll
            // 
            resources.ApplyResources(this.checkBoxSelectAll, "checkBoxSelectAll");
            this.tableLayoutPanelTabButtons.SetColumnSpan(this.checkBoxSelectAll, 3);
            this.checkBoxSelectAll.Name = "checkBoxSelectAll";
            this.checkBoxSelectAll.UseVisualStyleBackColor = true;
            this.checkBoxSelectAll.CheckedChanged += new System.EventHandler(this.checkBoxSelectAll_CheckedChanged);
            //
            // QueryControlBase
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanelTabButtons);
            this.Name = "QueryControlBase";
            this.tableLayoutPanelTabButtons.ResumeLayout(false);
            this.tableLayoutPanelTabButtons.PerformLayout();
            this.searchAndGlobalFilterLayout.ResumeLayout(false);
            this.searchAndGlobalFilterLayout.PerformLayout();
            this.panelDateOfInterest.ResumeLayout(false);
            this.panelDateOfInterest.PerformLayout();
            this.panelBottomControls.ResumeLayout(false);
            this.panelBottomControls.PerformLayout();
            this.toolStripBottomButtons.ResumeLayout(false);
            this.toolStripBottomButtons.PerformLayout();
            this.tableLayoutPanelSearchbar.ResumeLayout(false);
            this.tableLayoutPanelSearchbar.PerformLayout();
            this.toolStripSearchBarLeft.ResumeLayout(false);
            this.toolStripSearchBarLeft.PerformLayout();
            this.toolStripSearchBarRight.ResumeLayout(false);
            this.toolStripSearchBarRight.PerformLayout();
            this.globalAttributeFilter.PerformLayout();
            this.globalAttributeFilter.ResumeLayout();
            this.contextMenuStripGridSetup.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Navigation stacks per tab: the bottom entry is the root setup and each push adds a
        /// drilled-down sub-setup; the top entry is the one shown.
        /// </summary>
        internal readonly Stack<QueryGridSetupBase> m_TaskGridSetupStack = new Stack<QueryGridSetupBase>(2);
        internal readonly Stack<QueryGridSetupBase> m_FeaturesGridSetupStack = new Stack<QueryGridSetupBase>(2);
        internal readonly List<ToolStripItem> m_DynamicGroupingMenuItems = new List<ToolStripItem>(4);
        private readonly HashSet<TabPages> m_DisabledTabPages = new HashSet<TabPages>();

        private QueryGridSetupBase m_ActiveGridSetup = null;
        private TabPages m_ActivePage = TabPages.Undefined;

        /// <summary>
        /// True while the ActivePage setter is updating controls; it blocks re-entrant page changes
        /// from CheckedChanged events.
        /// </summary>
        private bool m_PageUpdating = false;

        /// <summary>
        /// The tab button checked while a mouse button was down (Mono checks it as it takes the focus).
        /// </summary>
        private RadioButton m_CheckedByPress;

        internal QueryGridSetupBase m_TaskGridSetup = null;
        internal LocationGridSetup m_LocationGridSetup = null;
        internal FeatureTypeGridSetup m_FeatureTypeGridSetup = null;
        internal QueryControllerBase m_QueryController = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTabButtons;
        private Cyvovo.Novapoint.Core.UI.QueryGrid gridSelection;
        private System.Windows.Forms.RadioButton radioButtonLocation;
        private System.Windows.Forms.RadioButton radioButtonTasks;
        private System.Windows.Forms.RadioButton radioButtonFeatureTypes;
        private System.Windows.Forms.Panel panelBottomControls;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSearchbar;
        private Cyvovo.Core.UI.LabeledTextBox textBoxSearch;
        private System.Windows.Forms.ToolStripMenuItem menuItemViewStyleCompact;
        private System.Windows.Forms.ToolStripMenuItem menuItemViewStyleDetails;
        private System.Windows.Forms.ToolStrip toolStripBottomButtons;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelectAll;
        private System.Windows.Forms.ToolStripButton toolStripButtonUnselectAll;
        private System.Windows.Forms.ToolStripButton toolStripButtonInvertSelection;
        private System.Windows.Forms.Label labelDirections;
        private System.Windows.Forms.ToolStrip toolStripSearchBarRight;
        private System.Windows.Forms.ToolStripButton toolStripButtonCancelSearch;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonViewSetup;
        private System.Windows.Forms.ToolStrip toolStripSearchBarLeft;
        private System.Windows.Forms.ToolStripButton toolStripButtonBack;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGridSetup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAfterGroups;
        private System.Windows.Forms.ToolStripMenuItem menuItemNoGrouping;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAfterViewMode;
        private System.Windows.Forms.ToolStripMenuItem menuItemHideEmptyRows;
        private System.Windows.Forms.CheckBox checkBoxSelectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorBeforeGroupButtons;
        private System.Windows.Forms.ToolStripButton toolStripButtonCollapseAllGroups;
        private System.Windows.Forms.ToolStripButton toolStripButtonExpandAllGroups;
        private System.Windows.Forms.ToolStripMenuItem addLocationShapeToolStripMenuItem;
        public System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelProcessBasedDirections;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonAddLocationShape;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddLocationShape;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddLocationCircleShape;
        private System.Windows.Forms.Panel panelDateOfInterest;
        private System.Windows.Forms.Label labelDateOfInterest;
        private System.Windows.Forms.DateTimePicker dateTimePickerDateOfInterest;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopyLocationFromAOI;
        protected GlobalFeatureTypeFilterControl globalAttributeFilter;
        private System.Windows.Forms.TableLayoutPanel searchAndGlobalFilterLayout;
        private System.Windows.Forms.Label labelDoiInfo;
    }
}
