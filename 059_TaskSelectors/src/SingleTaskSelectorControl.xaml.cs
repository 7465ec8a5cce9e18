/*
 * Hosts a WPF list from which the user picks one task, or checks several, and then narrows, groups
 * and sorts that list. The host passes in start settings through SetStartupInfo and then the tasks
 * through SetTaskChoiceList. SetTaskChoiceList builds m_tasks.Tasks, binds it to taskListView,
 * attaches FilterQTask to the default collection view and applies grouping and sorting. Filter
 * state lives in two model objects: m_taskFiltersOnOff records which filter kinds the menus switch
 * on, and m_taskFilter holds the parameters the view filters by. Their PropertyChanged handlers
 * pass changes from the first to the second and refresh the view. Each change to checked tasks
 * updates the count text and raises SelectionListCountChanged.
 */
namespace TaskSelectors
{
    using TaskSelectors.Properties;
    using TaskSelectors.Utils;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;

    using ResourceStrings = TaskSelectors.Properties.Resources;

    public partial class SingleTaskSelectorControl : UserControl
    {
        /// <summary>
        /// Order matters here: XAML named elements exist only after InitializeComponent, defaults
        /// need the model objects and brushes, and the PropertyChanged handlers are attached only
        /// after InitializeToDefaults, so setting the defaults does not refresh or re-sync
        /// anything.
        /// </summary>
        public SingleTaskSelectorControl()
        {
            // m_tasks is created by its field initializer, which runs before this body, so the
            // bindings resolve against a TasksModelObject that is never null.
            this.DataContext = this.m_tasks;
            this.InitializeComponent();

            this.m_orgChoiceList       = new List<QTask>();
            // Placeholder start info with an UNDEFINED category, used until SetStartupInfo
            // replaces it. SetTaskChoiceList and the Loaded handler both read m_startInfo.
            this.m_startInfo           = new SingleTaskSelectorStartInfo(QTask.TaskCategories.UNDEFINED);
            this.m_taskFilter          = new TaskFilterModelObject();
            this.m_taskFiltersOnOff    = new TaskFiltersOnOffModelObject();

            // The tray's background serves as the "off" brush and the system caption brush as the
            // "on" brush. Several handlers decide whether a filter button is on by comparing its
            // Background against these two brush references.
            this.m_filterButtonDefaultBackground = toolBarTrayMenues.Background;
            this.m_filterButtonSelectedBackground = SystemColors.ActiveCaptionBrush;

            // Both managers get their own ascending and descending menu items, so each can check
            // and uncheck its direction sub-menu itself.
            this.m_controlManagerGroupBy       = new ControlManagerGroupBy(menuItemGroupBySortDirectionAscending, menuItemGroupBySortDirectionDescending);
            this.m_controlManagerSortBy        = new ControlManagerSortBy(menuItemSortBySortDirectionAscending, menuItemSortBySortDirectionDescending);
            this.m_taskParamMulitLevelSorter   = new TaskParamMultiLevelSorter();

            this.m_userSettingsToPersist = new SingleTaskSelectorUserSettingsToPersist();

            this.InitializeToDefaults();

            this.m_tasks.PropertyChanged             += this.Tasks_PropertyChanged;
            this.m_taskFilter.PropertyChanged        += this.TaskFilter_PropertyChanged;
            this.m_taskFiltersOnOff.PropertyChanged  += this.TaskFiltersOnOff_PropertyChanged;

            // Column widths depend on ActualWidth, which stays zero until layout has run, so the
            // first resize is done in the Loaded handler.
            this.Loaded += this.SingleTaskSelectorControl_Loaded;
        }

        /// <summary>
        /// Both selection properties read straight from the model, so they show the current
        /// selection state each time they are read.
        /// </summary>
        public QTask SelectedTask { get { return this.m_tasks.SelectedTask; } }
        public List<QTask> SelectedTasks { get { return this.m_tasks.SelectedTasks; } }

        /// <summary>
        /// Raised by OnSelectionListCountChanged after the count text is updated, with
        /// "SelectionListCountChanged" as the property name.
        /// </summary>
        public event PropertyChangedEventHandler SelectionListCountChanged;

        /// <summary>
        /// Applies the host's settings to the toolbar and list. It should run before
        /// SetTaskChoiceList, which reads ShowOnlyReservedTasks from m_startInfo when it builds the
        /// task list.
        /// </summary>
        public void SetStartupInfo(SingleTaskSelectorStartInfo startupInfo)
        {
            this.m_startInfo = startupInfo;

            this.currentQTaskCtrl.SetCurrentTask(this.m_startInfo.CurrentTask);
            this.SetIsMultiSelect(this.m_startInfo.IsMultiSelect);
            // Maps the layout enum to the Tag strings of the layout menu items. Any value other
            // than Detailed gives the compact view. SetViewLayout only checks the matching menu
            // item; m_viewLayout and the GridView change in MenuItemLayoutList_Checked.
            this.SetViewLayout(startupInfo.TaksListViewLayout == SingleTaskSelectorStartInfo.ViewLayout.Detailed ? "DetailedView" : "CompactView");
            // The sort info is applied before the group info, and neither sets adorners here. The
            // Loaded handler shows them later through SortByGroupBySync or SetControlsAdorners.
            this.SetSortByInfo(this.m_startInfo.SortByInfo);
            this.SetGroupByInfo(this.m_startInfo.GroupByInfo);
            // When only reserved tasks are shown, this hides the "all on" and unknown and locked
            // choices and makes "all reserved" the current status button.
            this.UpdateControlsShowOnlyReservedTasks(this.m_startInfo.ShowOnlyReservedTasks);
            // Passing true also moves the check box to the new value. If the value equals the
            // current m_isPathPartOfName, nothing happens at all.
            this.SetPathPartOfName(startupInfo.IsPathPartOfName, true);
        }

        /// <summary>
        /// Replaces the list contents and rebuilds the view state, because a new ItemsSource gets a
        /// new default view that has no filter, grouping or sorting.
        /// </summary>
        public void SetTaskChoiceList(List<QTask> taskChoiceList)
        {
            this.m_orgChoiceList = taskChoiceList;

            // Selection GUIDs come first from the incoming tasks and then from the tasks selected
            // so far. The combined list is applied to the freshly created task objects below, so
            // checks carry over when the list is replaced.
            List<string> selectedTaskGuids = new List<string>();
            TaskSelectorUtils.UpdateSelectedTaskGuids(selectedTaskGuids, taskChoiceList);
            TaskSelectorUtils.UpdateSelectedTaskGuids(selectedTaskGuids, this.m_tasks.SelectedTasks);

            // Tasks are built with the reserved-only flag from the start info, so SetStartupInfo
            // must have run first for that flag to apply.
            this.m_tasks.Tasks = TaskSelectorUtils.CreateTaskList(taskChoiceList, this.m_startInfo.ShowOnlyReservedTasks);
            TaskSelectorUtils.SetIsSelectedOnTasks(this.m_tasks.Tasks, selectedTaskGuids);

            // This sets taskListView.ItemsSource, so it must come before GetDefaultView below,
            // which looks up the view for that source.
            this.TaskChoiceListChanged();


            CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(this.taskListView.ItemsSource);
            if(view != null)
            {
                // The predicate is attached again for every new list, because the filter belongs
                // to the view of the old source and not to the control.
                view.Filter = FilterQTask;
            }

            // Passes true for grouping because the new view has no group descriptions yet, even if
            // the group-by choice itself did not change.
            this.GroupAndSortTheTaskListView(true, this.m_controlManagerGroupBy.GroupByInfo, this.m_controlManagerSortBy.SortByInfo);
            this.OnSelectionListCountChanged();
            this.UpdateControlsChecedAndExpandedVisibility();

        }

        /// <summary>
        /// Refresh runs FilterQTask again on every item. Before any list is set, ItemsSource is
        /// null and nothing is done.
        /// </summary>
        protected void FilterTaskList()
        {
            if(taskListView.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(this.taskListView.ItemsSource).Refresh();
            }
        }

        /// <summary>
        /// Collection view filter predicate. Items are handed on as QTask together with the current
        /// m_taskFilter parameters.
        /// </summary>
        protected bool FilterQTask(object item)
        {
            return QTaskFilter.Filter(item as QTask, this.m_taskFilter);
        }

        /// <summary>
        /// Finds the group Expander whose group name matches groupType. It asks the visual tree for
        /// the 0th, 1st, 2nd Expander and so on until none is returned, and compares names by their
        /// string forms. A null groupType, or no match, returns null. Only Expanders present in the
        /// visual tree can be found.
        /// </summary>
        protected Expander FindGroupExpanderHeader(object groupType)
        {
            if (groupType == null)
            {
                return null;
            }

            int index = 0;
            VisualTreeChildFinder vtcf = new VisualTreeChildFinder();
            Expander groupExpander = vtcf.FindVisualChild<Expander>(this.taskListView, typeof(Expander), index);

            while (groupExpander != null)
            {
                CollectionViewGroup group = groupExpander.DataContext as CollectionViewGroup;
                if (group != null)
                {
                    // Comparing ToString results lets a raw key match a group name built by a
                    // converter, provided both give the same text. For example, a reservation
                    // status goes through the same converter in GetExpanderGroup and in GroupBy.
                    if (groupType.ToString().Equals(group.Name.ToString()))
                    {
                        return groupExpander;
                    }
                }

                groupExpander = vtcf.FindVisualChild<Expander>(this.taskListView, typeof(Expander), ++index);
            }

            return null;
        }

        /// <summary>
        /// Returns the first CheckBox inside the matching group Expander, which the other methods
        /// treat as that group's header check box. Returns null when no Expander matches.
        /// </summary>
        protected CheckBox FindGroupExpanderHeaderCheckBox(object groupType)
        {
            Expander ex = this.FindGroupExpanderHeader(groupType);

            if (ex != null)
            {
                VisualTreeChildFinder vtcf = new VisualTreeChildFinder();
                return vtcf.FindVisualChild<CheckBox>(ex, typeof(CheckBox), 0);
            }
            return null;
        }

        /// <summary>
        /// Works out the key under which a task would be grouped, so that FindGroupExpanderHeader
        /// can find its Expander. TASK_IS_SELECTED and any unlisted value give null, which makes
        /// the Expander lookup return null. The selected/not-selected grouping is handled
        /// separately in UpdateGroupExpanderCheckBoxIsCheckedState.
        /// </summary>
        protected object GetExpanderGroup(QTask task, TaskParamType groupedBy)
        {
            switch (groupedBy)
            {
                case TaskParamType.NONE :
                    return null;
                case TaskParamType.NAME :
                    return task.Name;
                case TaskParamType.PATH :
                    return task.Path;
                case TaskParamType.RESERVATION_STATUS:
                    // The same converter the group description uses for this parameter, so the
                    // produced text equals the group name the view created.
                    ReservetionStatusToStringValueConverter rsToStr = new ReservetionStatusToStringValueConverter();
                    return rsToStr.Convert(task.ReservationStatus, typeof(object), null, CultureInfo.InvariantCulture);
                case TaskParamType.DATE :
                    return task.DateModified;
                default :
                    return null;
            }
        }

        /// <summary>
        /// Tries each candidate group name in turn and returns the header check box of the first
        /// group that holds the task. If the list is empty or no group holds the task, it returns
        /// null.
        /// </summary>
        protected CheckBox GetGroupCheckBoxIncludingTask(QTask task, List<string> groupTypes)
        {
            CheckBox groupCheckBox = null;

            foreach (string groupType in groupTypes)
            {
                groupCheckBox = GetGroupCheckBoxIncludingTask(task, groupType);
                
                if (groupCheckBox != null)
                {
                    return groupCheckBox;
                }
            }

            return groupCheckBox;
        }

        /// <summary>
        /// Returns the header check box of the group named groupType, but only if that group's
        /// items contain the task. A null task, a missing Expander or check box, or a DataContext
        /// that is not a CollectionViewGroup all return null.
        /// </summary>
        protected CheckBox GetGroupCheckBoxIncludingTask(QTask task, string groupType)
        {
            if (task == null)
            {
                return null;
            }

            CheckBox groupCheckBox = this.FindGroupExpanderHeaderCheckBox(groupType);

            if(groupCheckBox == null)
            {
                return null;
            }

            CollectionViewGroup group = groupCheckBox.DataContext as CollectionViewGroup;

            if (group == null)
            {
                return null;
            }

            var itemsInGroup = group.Items;

            // Contains tests the task object itself against the group's items, so it must be the
            // same instance the view holds.
            if (itemsInGroup != null && itemsInGroup.Contains(task))
            {
                return groupCheckBox;
            }
           
            return null;
        }

        /// <summary>
        /// Replaces any existing grouping with one grouping for taskParam. The old descriptions are
        /// cleared first, so NONE, the combined NAME|PATH value and any other unlisted value end up
        /// ungrouped.
        /// </summary>
        protected void GroupBy(TaskParamType taskParam, ListCollectionView listCollectionView)
        {
            if(listCollectionView == null)
            {
                return;
            }
            
            listCollectionView.GroupDescriptions.Clear();

            PropertyGroupDescription propertyGroupDecription = new PropertyGroupDescription();

            switch (taskParam)
            {
                case TaskParamType.NAME :
                    propertyGroupDecription.PropertyName = "Name";
                    break;

                case TaskParamType.PATH :
                    propertyGroupDecription.PropertyName = "Path";
                    break;

                case TaskParamType.RESERVATION_STATUS:
                    propertyGroupDecription.PropertyName = "ReservationStatus";
                    // Groups by the converted text and not by the raw status, so each group name
                    // is a display string. GetExpanderGroup uses the same converter to match these
                    // names.
                    propertyGroupDecription.Converter = new ReservetionStatusToStringValueConverter();
                    break;

                case TaskParamType.DATE :
                    propertyGroupDecription.PropertyName = "DateModified";
                    // Dates are grouped through a relative-date converter, so tasks with different
                    // DateModified values can fall into one group.
                    propertyGroupDecription.Converter = new RelativeDateValueConverter();
                    break;

                case TaskParamType.TASK_IS_SELECTED:
                    propertyGroupDecription.PropertyName = "IsSelected";
                    // The group names are the two localized strings.
                    // UpdateGroupExpanderCheckBoxIsCheckedState searches for these same strings to
                    // find a task's group.
                    propertyGroupDecription.Converter = new BoolToStringValueConverter(ResourceStrings.StrSelected_items,
                                                                                       ResourceStrings.StrNot_selected_items);
                    break;
                case TaskParamType.NONE :
                case TaskParamType.NAME | TaskParamType.PATH :
                default :
                    return;
             }

            listCollectionView.GroupDescriptions.Add(propertyGroupDecription);
        }

        /// <summary>
        /// Applies grouping and sorting inside DeferRefresh, so the view is rebuilt once when the
        /// using block ends and not once per change. Grouping is rebuilt only when
        /// isGroupingChanged is true; sorting is rebuilt every time. The cast assumes the default
        /// view is a ListCollectionView.
        /// </summary>
        protected void GroupAndSortTheTaskListView(bool isGroupingChanged, TaskOrderByInfo groupByInfo, TaskOrderByInfo sortByInfo)
        {
            ListCollectionView listCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(this.taskListView.ItemsSource);
            if(listCollectionView == null)
            {
                return;
            }

            using(listCollectionView.DeferRefresh())
            {
                if(isGroupingChanged)
                {
                    this.GroupBy(groupByInfo.OrderBy, listCollectionView);
                }

                this.SortBy(groupByInfo, sortByInfo, listCollectionView);
            }
        }

        /// <summary>
        /// Sets IsExpanded on the Expander of each group in the view. Groups whose Expander is not
        /// found in the visual tree are skipped.
        /// </summary>
        protected void GroupSetIsExpandAll(bool isExpanded)
        {
            ListCollectionView listCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(this.taskListView.ItemsSource);
            if(listCollectionView == null)
            {
                return;
            }
            
            foreach (object agi in listCollectionView.Groups)
            {
                CollectionViewGroup group = agi as CollectionViewGroup;

                if (group != null)
                {
                    Expander groupExpander = this.FindGroupExpanderHeader(group.Name);
                    if (groupExpander != null)
                    {
                        groupExpander.IsExpanded = isExpanded;
                    }
                }
            }
        }

        /// <summary>
        /// Default filters: every reservation status plus the date range, and text search on name
        /// and path. Filter controls are shown for status, selected-only and dates.
        /// TASK_IS_SELECTED is switched on as a control but left out of ParamFilter, so the
        /// "selected" button starts unhighlighted and does not filter.
        /// </summary>
        protected void InitializeToDefaults()
        {
            this.m_tasks.IsMultiSelect = false;

            this.m_taskFilter.ParamFilter = TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_0_UNKNOWN
                                          | TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_1_ADDED
                                          | TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_2_RESERVEDANDMODIFIED
                                          | TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_3_LOCKED
                                          | TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_4_RESERVED
                                          | TaskFilterModelObject.ParamFilters.FROM_TO_DATE;
            this.m_taskFilter.TextStringFilter = TaskTextStringFilter.NAME | TaskTextStringFilter.PATH;

            this.m_taskFiltersOnOff.OnOffParamFilter = TaskFiltersOnOffModelObject.ParamFilter.RESERVATION_STATUS
                                                     | TaskFiltersOnOffModelObject.ParamFilter.TASK_IS_SELECTED
                                                     | TaskFiltersOnOffModelObject.ParamFilter.FROM_TO_DATES;
            // The text filter is mirrored into the on/off model, so the search box label and the
            // menus agree with the filter in use.
            this.m_taskFiltersOnOff.TextStringFilter = this.m_taskFilter.TextStringFilter;

            // Sets the custom-status button from the default flags, then makes "all on" the
            // current status button and highlights it.
            TaskToolBarUtils.SetCustomSelectedReservetionStatusFilter(this.m_taskFilter.ParamFilter, buttonReservationStatusCustomSelected);
            this.m_currentReservationStatusButton = buttonReservationStatusAllOn;

            this.m_currentReservationStatusButton.Background = m_filterButtonSelectedBackground;

            this.UpdateSearchTextBoxLabel();
            this.UpdateFilterControlsVisibility();
            this.UpdateBackgroundOnButtonTaskIsSelcted();
        }

        /// <summary>
        /// Flips the check state of what is shown. Without grouping, it enumerates the filtered
        /// view, which yields only tasks that pass the filter, and flips each task. With grouping,
        /// it walks the group Expanders, flips each header check box, and flips every task in that
        /// group. Raises the count event once at the end.
        /// </summary>
        protected void InvertIsCheckedOnShownItems()
        {
            if(this.m_controlManagerGroupBy.GroupBy == TaskParamType.NONE)
            {
                CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(this.taskListView.ItemsSource);
                if (view != null)
                {
                    foreach (QTask task in view)
                    {
                        task.IsSelected = !task.IsSelected;
                    }
                }
            }
            else
            {
                int index = 0;
                VisualTreeChildFinder vtcf = new VisualTreeChildFinder();
                Expander groupExpander = vtcf.FindVisualChild<Expander>(this.taskListView, typeof(Expander), index);

                while (groupExpander != null)
                {
                    CheckBox checkBox = vtcf.FindVisualChild<CheckBox>(groupExpander, typeof(CheckBox), 0);
                    if (checkBox != null)
                    {
                        // For a bool?, the ! operator turns true into false and false into true,
                        // but leaves null as null. A mixed-state header therefore stays mixed,
                        // while its tasks are still flipped one by one below.
                        checkBox.IsChecked = !checkBox.IsChecked;
                    }

                    CollectionViewGroup group = groupExpander.DataContext as CollectionViewGroup;
                    if (group != null)
                    {
                        QTask task = null;
                        foreach (var agi in group.Items)
                        {
                            task = agi as QTask;
                            if(task != null)
                            {
                                task.IsSelected = !task.IsSelected;
                            }
                        }
                    }

                    groupExpander = vtcf.FindVisualChild<Expander>(this.taskListView, typeof(Expander), ++index);
                }
            }

            this.OnSelectionListCountChanged();
        }

        /// <summary>
        /// Picks the GridView resource for the current layout. In detailed mode a separate resource
        /// is used when the path is part of the name. An unknown layout string leaves the view as
        /// it is. Each swap resizes the columns, because the new columns have their own widths.
        /// </summary>
        protected void OnListViewLayoutChanged()
        {
            if(taskListView == null)
            {
                return;
            }
            
            GridView gridView = null;
            switch (this.m_viewLayout)
            {
                case "DetailedView" :
                    gridView = this.m_isPathPartOfName ? this.Resources["gridViewDetailedPathPartOfName"] as GridView
                                                       : this.Resources["gridViewDetailed"] as GridView;
                    break;
                case "CompactView" :
                    gridView = this.Resources["gridViewCompact"] as GridView;
                    break;
            }

            if (gridView != null)
            {
                this.taskListView.View = gridView;
                this.ResizeColumnWidths();
            }
        }

        /// <summary>
        /// Handles either a new group-by menu item or a group direction item; the unused argument
        /// is null. The group change is worked out before the sort is synced, and the view is
        /// regrouped only when the parameter actually changed.
        /// </summary>
        protected void OnGroupByParamChanged(MenuItem menuItemGroupBy, MenuItem menuItemSortDirection)
        {
            bool isOldNewGroupingChanged = false;

            TaskParamType oldGroupBy = this.m_controlManagerGroupBy.GroupBy;
            if (menuItemGroupBy != null)
            {
                // Disabled direction items mean no grouping is active, because they are disabled
                // again whenever grouping returns to NONE. Choosing a grouping therefore enables
                // them first and refreshes their checked state.
                if (menuItemGroupBySortDirectionAscending.IsEnabled == false)  // first time null->value
                {
                    this.SetIsEnabledOnMenuItemGroupSortDirectionMenyItems(true);

                    this.m_controlManagerGroupBy.UpdateSortDirectionMenus();
                }
                this.m_controlManagerGroupBy.SetAsCheckedMenuItem(menuItemGroupBy);

                // Compares the parameter before and after checking the item. Picking the already
                // active group-by item gives false, so the view is only re-sorted.
                isOldNewGroupingChanged = (oldGroupBy != this.m_controlManagerGroupBy.GroupBy) ? true : false;
            }

            if (menuItemSortDirection != null)
            {
                // The clicked item is compared with the ascending item; any other non-null item
                // counts as descending.
                this.m_controlManagerGroupBy.SetSortDirection((menuItemSortDirection == menuItemGroupBySortDirectionAscending) ? ListSortDirection.Ascending : ListSortDirection.Descending);
            }
            
            if(isOldNewGroupingChanged)
            {
                this.UpdateControlsChecedAndExpandedVisibility();

                // Direction items are enabled only for a real grouping, and a new grouping starts
                // from the manager's default direction.
                this.SetIsEnabledOnMenuItemGroupSortDirectionMenyItems((this.m_controlManagerGroupBy.GroupBy != TaskParamType.NONE));
                this.m_controlManagerGroupBy.SetDefaultSortDirection();
            }

            // Keeps the sort settings in line with the group settings before the view is rebuilt;
            // see SortByGroupBySync.
            this.SortByGroupBySync(this.m_controlManagerGroupBy.GroupBy);

            this.GroupAndSortTheTaskListView(isOldNewGroupingChanged, this.m_controlManagerGroupBy.GroupByInfo, this.m_controlManagerSortBy.SortByInfo);
        }

        /// <summary>
        /// Resets the date range to its stored bounds and refreshes the view directly, so filtering
        /// takes effect at once.
        /// </summary>
        protected void OnResetFilterDates()
        {
            this.m_taskFilter.FromToDate.ResetFromToDates();
            this.FilterTaskList();
        }

        /// <summary>
        /// Updates the count text first, then raises the event, so listeners reading the control
        /// already see the updated text. The null check avoids a call when nobody has subscribed.
        /// </summary>
        protected void OnSelectionListCountChanged()
        {
            this.UpdateTaskCountInfoText();

            if (SelectionListCountChanged != null)
            {
                SelectionListCountChanged.Invoke(this, new PropertyChangedEventArgs("SelectionListCountChanged"));
            }
        }

        /// <summary>
        /// Handles a sort request from a column header, a sort-by menu item or a direction menu
        /// item; unused arguments are null. A new manager is built for a new parameter, and the
        /// matching control of the other kind is looked up, so that header and menu show the same
        /// choice.
        /// </summary>
        protected void OnSortByParamChanged(GridViewColumnHeader gridViewColumnHeader,
                                            MenuItem             sortByMenuItem,
                                            MenuItem             sortDirectionMenuItem)
        {
            TaskParamType oldSortBy = this.m_controlManagerSortBy.SortBy;

            var newControlManagerSortBy = new ControlManagerSortBy(menuItemSortBySortDirectionAscending, menuItemSortBySortDirectionDescending);

            if (gridViewColumnHeader != null)
            {
                // Reads the parameter from the header's Tag string, so every sortable column
                // header must carry a Tag.
                newControlManagerSortBy.SortBy               = UtilsConvert.TagStringToTaskParamType(gridViewColumnHeader.Tag.ToString());
                newControlManagerSortBy.SortByColumnHeader   = gridViewColumnHeader;
                newControlManagerSortBy.SortByMenuItem       = TaskToolBarUtils.GetMenuItemWithTaskParam(buttonSortBy.ContextMenu, newControlManagerSortBy.SortBy);
            }

            if (sortByMenuItem != null)
            {
                newControlManagerSortBy.SortBy               = UtilsConvert.TagStringToTaskParamType(sortByMenuItem.Tag.ToString());
                newControlManagerSortBy.SortByMenuItem       = sortByMenuItem;
                newControlManagerSortBy.SortByColumnHeader   = TaskToolBarUtils.GetGridViewColumnHeaderWithTaskParam(this.taskListView.View as GridView, newControlManagerSortBy.SortBy);
            }

            // A direction change keeps the current manager, so the manager just built is dropped
            // and the sort parameter stays the same.
            if (sortDirectionMenuItem != null)
            {
                newControlManagerSortBy = this.m_controlManagerSortBy;
            }

            // A different sort parameter starts from the manager's default direction. The same
            // parameter keeps whatever UpdateSortDirection works out from the previous manager.
            if (newControlManagerSortBy.SortBy != oldSortBy)
            {
                newControlManagerSortBy.SetDefaultSortDirection();  // Param changed, set default asc
            }
            newControlManagerSortBy.UpdateSortDirection(this.m_controlManagerSortBy);

            // Adorners are cleared on the old manager before it is replaced, so only one sort
            // indicator is shown at a time.
            this.m_controlManagerSortBy.ClearControlsAdoners();
            this.m_controlManagerSortBy = newControlManagerSortBy;
            this.m_controlManagerSortBy.SetControlsAdorners();

            // Group direction follows sort direction when there is no grouping (direction items
            // disabled) or when grouping and sorting use the same parameter. That way the first
            // sort key and the second never point in opposite directions for the same field.
            if (menuItemGroupBySortDirectionAscending.IsEnabled == false || this.m_controlManagerGroupBy.GroupBy == this.m_controlManagerSortBy.SortBy)
            {
                this.m_controlManagerGroupBy.SetSortDirection(this.m_controlManagerSortBy.SortDirection);
            }

            // Passes false because this path never changes grouping, so only the sort order is
            // rebuilt.
            this.GroupAndSortTheTaskListView(false, this.m_controlManagerGroupBy.GroupByInfo, this.m_controlManagerSortBy.SortByInfo);
        }

        /// <summary>
        /// Stretches or shrinks one column so that all columns together fill the list width, minus
        /// 30 pixels. Example: list 800 wide gives 770 to fill; columns summing to 600 leave 170
        /// free, so a 200-wide Name column becomes 370. If the columns sum to 900, free is -130 and
        /// the column becomes 70. A result of 50 or less is not applied.
        /// </summary>
        protected void ResizeColumnWidths()
        {
            GridView gridView = this.taskListView.View as GridView;
            if(gridView == null)
            {
                return;
            }

            double columnsWidthSum = gridView.Columns.Sum(column => column.ActualWidth);
            double columnsWidthListSize = this.taskListView.ActualWidth - 30;  // -30 pixels for scroll buttons  
            string resizeColumnTag = "Name";
            if (this.m_viewLayout.Equals("DetailedView"))
            {
                // In detailed view the Name column grows when the path is part of the name;
                // otherwise the Path column grows. Compact view always grows Name. The check box
                // state is read here, not m_isPathPartOfName.
                resizeColumnTag = checkBoxPathPartOfName.IsChecked == true ? "Name" : "Path";
            }

            // Assumes every column header is a GridViewColumnHeader with a Tag. If no header has
            // the wanted Tag, no column is resized.
            GridViewColumn columnToIncreaseWidth = gridView.Columns.OfType<GridViewColumn>().FirstOrDefault(col => (col.Header as GridViewColumnHeader).Tag.ToString() == resizeColumnTag);

            if (columnToIncreaseWidth != null)
            {
                double columnsWidthFree = columnsWidthListSize - columnsWidthSum;
                double newColumnWitdh = columnToIncreaseWidth.ActualWidth + columnsWidthFree;
                if (newColumnWitdh > 50)
                {
                    columnToIncreaseWidth.Width = newColumnWitdh;
                }
            }

        }

        /// <summary>
        /// Aligns sorting with grouping. With no sort chosen, the sort takes the group parameter,
        /// its direction and the matching menu item and column header. With the same parameter,
        /// only the direction is copied and the adorners are redrawn. Otherwise nothing changes and
        /// the method returns false, so callers can show the unrelated sort's adorners themselves.
        /// taskParam is used only to find the controls.
        /// </summary>
        private bool SortByGroupBySync(TaskParamType taskParam)
        {
            bool isSynced = true;

            if (this.m_controlManagerSortBy.SortBy == TaskParamType.NONE)
            {
                this.m_controlManagerSortBy.SortBy               = this.m_controlManagerGroupBy.GroupBy;
                this.m_controlManagerSortBy.SortByInfo.Direction = this.m_controlManagerGroupBy.SortDirection;
                this.m_controlManagerSortBy.SortByMenuItem       = TaskToolBarUtils.GetMenuItemWithTaskParam(buttonSortBy.ContextMenu, taskParam);
                this.m_controlManagerSortBy.SortByColumnHeader   = TaskToolBarUtils.GetGridViewColumnHeaderWithTaskParam(this.taskListView.View as GridView, taskParam);

                this.m_controlManagerSortBy.SetControlsAdorners();
            }
            else if (this.m_controlManagerSortBy.SortBy == this.m_controlManagerGroupBy.GroupBy)
            {
                this.m_controlManagerSortBy.SortByInfo.Direction = this.m_controlManagerGroupBy.SortDirection;
                this.m_controlManagerSortBy.ClearControlsAdoners();
                this.m_controlManagerSortBy.SetControlsAdorners();
            }
            else
            {
                isSynced = false;
            }            
            
            return isSynced ;
        }

        /// <summary>
        /// Runs once layout has sizes, so the column fit uses real widths. Adorners are drawn here
        /// because SetSortByInfo only records the controls.
        /// </summary>
        private void SingleTaskSelectorControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.ResizeColumnWidths();

            if (this.SortByGroupBySync(this.m_controlManagerGroupBy.GroupBy) == false)
            {
                this.m_controlManagerSortBy.SetControlsAdorners();
            }

            // The current-task control is shown only when the start info asks for it, and its path
            // text is shortened with an ellipsis once it has a width.
            if (this.m_startInfo.ShowCurrentNPTask)
            {
                this.currentQTaskCtrl.UpdatePathNameWithEllipsis();
            }
            else
            {
                this.currentQTaskCtrl.Visibility = Visibility.Collapsed;
            }
          
            // Brings the selected row into view after the list has been laid out.
            taskListView.ScrollIntoView(taskListView.SelectedItem);
        }

        /// <summary>
        /// Stores the group settings and, unless they are NONE, checks the matching group-by menu
        /// item and updates its direction items. The view itself is regrouped only later, by
        /// GroupAndSortTheTaskListView.
        /// </summary>
        protected void SetGroupByInfo(TaskOrderByInfo groupByInfo)
        {
            this.m_controlManagerGroupBy.GroupByInfo = groupByInfo;

            if(this.m_controlManagerGroupBy.GroupByInfo.OrderBy == TaskParamType.NONE)
            {
                return;
            }

            // Update the tool bar
            var groupByMenuItem = TaskToolBarUtils.GetMenuItemWithTaskParam(this.buttonGroupBy.ContextMenu, this.m_controlManagerGroupBy.GroupBy);
            if(groupByMenuItem != null)
            {
                this.m_controlManagerGroupBy.SetAsCheckedMenuItem(groupByMenuItem);
                this.m_controlManagerGroupBy.UpdateSortDirectionMenus();
            }
        }

        /// <summary>
        /// Stores the sort settings and records the menu item and column header that match, so
        /// adorners can be drawn on them later. With NONE, or when no menu item matches, no
        /// controls are recorded.
        /// </summary>
        protected void SetSortByInfo(TaskOrderByInfo sortByInfo)
        {
            this.m_controlManagerSortBy.SortByInfo = sortByInfo;

            if (this.m_controlManagerSortBy.SortBy == TaskParamType.NONE)
            {
                return;
            }

            // Update the tool bar
            var sortByMenuItem = TaskToolBarUtils.GetMenuItemWithTaskParam(this.buttonSortBy.ContextMenu, this.m_controlManagerSortBy.SortBy);
            if (sortByMenuItem != null)
            {
                this.m_controlManagerSortBy.SortByMenuItem = sortByMenuItem;
                // The header is looked up in whatever GridView taskListView.View holds right now.
                this.m_controlManagerSortBy.SortByColumnHeader = TaskToolBarUtils.GetGridViewColumnHeaderWithTaskParam(this.taskListView.View as GridView, this.m_controlManagerSortBy.SortBy);                
            }
        }

        /// <summary>
        /// Checks the layout menu item whose Tag equals viewLayout. If none matches, nothing is
        /// checked and the layout stays as it is.
        /// </summary>
        protected void SetViewLayout(string viewLayout)
        {
            MenuItem menuItem = this.buttonViewLayout.ContextMenu.Items.OfType<MenuItem>().FirstOrDefault(item => viewLayout.Equals(item.Tag.ToString()));
            if(menuItem != null)
            {
                menuItem.IsChecked = true;
            }
        }

        /// <summary>
        /// Sets the check state on the given items. Only QTask items whose state actually changes
        /// are written, and each of them updates its group header check box. The count event is
        /// raised once at the end, even if nothing changed.
        /// </summary>
        protected void SetIsCheckedOnItems(IList items, bool isChecked)
        {
            QTask task = null;
            foreach(var item in items)
            {
                task = item as QTask;
                if (task != null && task.IsSelected != isChecked)
                {
                    task.IsSelected = isChecked;
                    this.UpdateGroupExpanderCheckBoxIsCheckedState(task);
                }
            }

            this.OnSelectionListCountChanged();
        }

        /// <summary>
        /// Same walk as InvertIsCheckedOnShownItems, but with a fixed value. Header check boxes are
        /// set directly, and tasks that already hold the value are left alone.
        /// </summary>
        protected void SetIsCheckedOnShownItems(bool isChecked)
        {
            if (this.m_controlManagerGroupBy.GroupBy == TaskParamType.NONE)
            {
                CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(this.taskListView.ItemsSource);
                if (view != null)
                {
                    foreach (QTask task in view)
                    {
                        task.IsSelected = isChecked;
                    }
                }
            }
            else
            {
                int index = 0;
                VisualTreeChildFinder vtcf = new VisualTreeChildFinder();
                Expander groupExpander = vtcf.FindVisualChild<Expander>(this.taskListView, typeof(Expander), index);

                while (groupExpander != null)
                {
                    CheckBox checkBox = vtcf.FindVisualChild<CheckBox>(groupExpander, typeof(CheckBox), 0);
                    if (checkBox != null)
                    {
                        checkBox.IsChecked = isChecked;
                    }

                    CollectionViewGroup group = groupExpander.DataContext as CollectionViewGroup;
                    if (group != null)
                    {
                        QTask task = null;
                        foreach (var agi in group.Items)
                        {
                            task = agi as QTask;
                            if (task != null && task.IsSelected != isChecked)
                            {
                                task.IsSelected = isChecked;
                            }
                        }
                    }

                    groupExpander = vtcf.FindVisualChild<Expander>(this.taskListView, typeof(Expander), ++index);
                }
            }

            this.OnSelectionListCountChanged();
        }

        /// <summary>
        /// Enables or disables both group direction items together. OnGroupByParamChanged and
        /// OnSortByParamChanged read the ascending item's IsEnabled as meaning "grouping is
        /// active".
        /// </summary>
        protected void SetIsEnabledOnMenuItemGroupSortDirectionMenyItems(bool isEnabled)
        {
            menuItemGroupBySortDirectionAscending.IsEnabled = isEnabled;
            menuItemGroupBySortDirectionDescending.IsEnabled = isEnabled;
        }
        
        /// <summary>
        /// Single-select forces single row selection. For multi-select, the SelectionMode set in
        /// XAML is left as it is. The toolbar and group style are updated after the flag so they
        /// match the new mode.
        /// </summary>
        protected void SetIsMultiSelect(bool isMultiSelect)
        {
            this.m_tasks.IsMultiSelect = isMultiSelect;

            if (this.m_tasks.IsMultiSelect == false)
            {
                this.taskListView.SelectionMode = SelectionMode.Single;
            }

            this.UpdateControlsChecedAndExpandedVisibility();
            this.UpdateListViewMultiSelectStyle(this.m_tasks.IsMultiSelect);
        }

        /// <summary>
        /// A value equal to the current one returns at once. Clicking the check box passes false
        /// for updateCheckBox because the box already shows the new value. Detailed view swaps to
        /// the other GridView resource, which also resizes; compact view only re-fits the columns.
        /// </summary>
        protected void SetPathPartOfName(bool isPathPartOfTaskName, bool updateCheckBox)
        {
            if (isPathPartOfTaskName == this.m_isPathPartOfName)
            {
                return;
            }

            this.m_isPathPartOfName = isPathPartOfTaskName;
            if (updateCheckBox)
            {
                checkBoxPathPartOfName.IsChecked = this.m_isPathPartOfName;
            }
            
            if(this.m_viewLayout.Equals("DetailedView"))
            {
                this.OnListViewLayoutChanged();
            }
            else
            {
                this.ResizeColumnWidths();
            }
        }

        /// <summary>
        /// Rebuilds the sort criteria in the shared sorter: the group key first, so that groups
        /// come out in order, then the user's sort key inside each group. Assigning the sorter to
        /// CustomSort makes the view sort again with the new criteria. When both keys are NONE,
        /// CustomSort is not reassigned; a sorter assigned earlier is this same instance, now with
        /// an empty list.
        /// </summary>
        protected void SortBy(TaskOrderByInfo groupByInfo, TaskOrderByInfo sortByInfo, ListCollectionView listCollectionView)
        {
            if(listCollectionView == null)
            {
                return;
            }
            
            this.m_taskParamMulitLevelSorter.TaskSortParams.Clear();
            
            // Lets always use Group by first, if any.
            if (groupByInfo.OrderBy != TaskParamType.NONE)
            {
                this.m_taskParamMulitLevelSorter.TaskSortParams.Add(new TaskSortParam(groupByInfo, false, groupByInfo.OrderBy == TaskParamType.DATE));
            }

            if (sortByInfo.OrderBy != TaskParamType.NONE)
            {
                this.m_taskParamMulitLevelSorter.TaskSortParams.Add(new TaskSortParam(sortByInfo, true, false));
            }

            if (this.m_taskParamMulitLevelSorter.TaskSortParams.Count > 0)
            {
                listCollectionView.CustomSort = this.m_taskParamMulitLevelSorter;
            }
        }

        /// <summary>
        /// Toggles the old and the new item. If both are the same item, it is toggled twice and
        /// ends as it was. A null new item changes nothing.
        /// </summary>
        protected void SwitchCurrentCheckedMenuItem(MenuItem newCurrentMenuItem, MenuItem oldCurrentMenuItem)
        {
            if (newCurrentMenuItem == null)
            {
                return;
            }

            if (oldCurrentMenuItem != null)
            {
                oldCurrentMenuItem.IsChecked = !oldCurrentMenuItem.IsChecked;
            }

            newCurrentMenuItem.IsChecked = !newCurrentMenuItem.IsChecked;            
        }

        /// <summary>
        /// Moves the highlight to the new status button and recomputes the status filter from that
        /// button's Tag. A null button leaves everything as it is.
        /// </summary>
        protected void SwitchCurrentReservationStatusButton(Button newCurrentButton)
        {
            if (newCurrentButton == null)
            {
                return;
            }
            
            if(this.m_currentReservationStatusButton != null)
            {
                this.m_currentReservationStatusButton.Background = this.m_filterButtonDefaultBackground;
            }
            
            this.m_currentReservationStatusButton = newCurrentButton;
            this.m_currentReservationStatusButton.Background = this.m_filterButtonSelectedBackground;

            this.UpdateFilterTaskReservationStatus();             
        }

        /// <summary>
        /// Binds the model's task list and refreshes what depends on it: the single selected task,
        /// the date bounds taken from the tasks, the date picker and the current-task display. The
        /// display flag is true only when there are tasks and the start info is single-select.
        /// </summary>
        protected void TaskChoiceListChanged()
        {
            this.taskListView.Focus();
            this.taskListView.ItemsSource = this.m_tasks.Tasks;

            if (this.m_tasks.IsMultiSelect == false)
            {
                this.m_tasks.UpdateSingleSelectedTask();
            }

            this.UpdateTaskFilterDisplayStartEndDates();

            this.fromToDatePicker.SetFromToDate(m_taskFilter.FromToDate);
            this.currentQTaskCtrl.UpdateDisplayNamePath(this.m_tasks.Tasks.Count > 0 && this.m_startInfo.IsMultiSelect == false);
        }

        /// <summary>
        /// In single-select mode a change to SelectedTask counts as a selection change. In
        /// multi-select mode the check-box paths raise the event themselves.
        /// </summary>
        private void Tasks_PropertyChanged(object sender, PropertyChangedEventArgs e)
	    {
            if (this.m_tasks.IsMultiSelect == false && e.PropertyName.Equals("SelectedTask"))
            {
                this.OnSelectionListCountChanged();
            }
	    }

        /// <summary>
        /// Builds the count line from localized words, choosing the singular word only when a count
        /// is exactly 1. For example, one checked task out of five uses the singular word for the
        /// first count and the plural word for the second.
        /// </summary>
        protected void UpdateTaskCountInfoText()
        {
            textBlockTaskCountInfo.Text = string.Format("{0} {1} {2}, {3} {4} {5}", this.m_tasks.SelectedTasks.Count(),
                                                                                    this.m_tasks.SelectedTasks.Count() == 1 ? ResourceStrings.Strtask : ResourceStrings.Strtasks,
                                                                                    ResourceStrings.Strselected,
                                                                                    this.m_tasks.Tasks.Count(),
                                                                                    this.m_tasks.Tasks.Count() == 1        ? ResourceStrings.Strtask : ResourceStrings.Strtasks,
                                                                                    ResourceStrings.Strtotal);
        }

        /// <summary>
        /// Sets the date filter bounds to the earliest and latest DateModified in the list. With no
        /// tasks, the range runs from January 1 of the previous year to now, because Min and Max
        /// would throw on an empty list.
        /// </summary>
        protected void UpdateTaskFilterDisplayStartEndDates()
        {
            if (this.m_tasks.Tasks.Count > 0)
            {
                DateTime startDate = this.m_tasks.Tasks.Min(task => task.DateModified);
                DateTime endDate   = this.m_tasks.Tasks.Max(task => task.DateModified);
                m_taskFilter.FromToDate.InitializeFromTo(startDate, endDate);
            }
            else
            {
                m_taskFilter.FromToDate.InitializeFromTo(new DateTime(DateTime.Now.Year - 1, 1, 1), DateTime.Now);
            }
        }

        /// <summary>
        /// The button is highlighted exactly when the selected-only flag is set in ParamFilter.
        /// </summary>
        protected void UpdateBackgroundOnButtonTaskIsSelcted()
        {
            buttonTaskIsSelected.Background = m_taskFilter.ParamFilter.HasFlag(TaskFilterModelObject.ParamFilters.TASK_IS_SELECTED) ? this.m_filterButtonSelectedBackground : this.m_filterButtonDefaultBackground;
        }

        /// <summary>
        /// The date-range filter takes effect only while the date controls are switched on.
        /// Switching them off clears the flag but leaves the stored dates as they are.
        /// </summary>
        protected void UpdateFilterFromToDate()
        {
            if (m_taskFiltersOnOff.OnOffParamFilter.HasFlag(TaskFiltersOnOffModelObject.ParamFilter.FROM_TO_DATES))
            {
                this.m_taskFilter.ParamFilter |= TaskFilterModelObject.ParamFilters.FROM_TO_DATE;
            }
            else
            {
                this.m_taskFilter.ParamFilter &= ~TaskFilterModelObject.ParamFilters.FROM_TO_DATE;
            }
        }

        /// <summary>
        /// The selected-only filter applies only when the button is highlighted and the feature is
        /// switched on. The button's Background is the only record of its on/off state.
        /// </summary>
        protected void UpdateFilterTaskIsSelected()
        {
            if (this.buttonTaskIsSelected.Background == this.m_filterButtonSelectedBackground && m_taskFiltersOnOff.OnOffParamFilter.HasFlag(TaskFiltersOnOffModelObject.ParamFilter.TASK_IS_SELECTED))
            {
                this.m_taskFilter.ParamFilter |= TaskFilterModelObject.ParamFilters.TASK_IS_SELECTED;
            }
            else
            {
                this.m_taskFilter.ParamFilter &= ~TaskFilterModelObject.ParamFilters.TASK_IS_SELECTED;
            }
        }

        /// <summary>
        /// With status filtering switched off, every status is allowed. Otherwise the current
        /// button's Tag picks the set: all on, the reserved subset, or the custom menu's choice.
        /// The status bits are cleared first for the last two. An unknown Tag leaves the flags
        /// unchanged.
        /// </summary>
        protected void UpdateFilterTaskReservationStatus()
        {
            if(this.m_taskFiltersOnOff.OnOffParamFilter.HasFlag(TaskFiltersOnOffModelObject.ParamFilter.RESERVATION_STATUS) == false)
            {
                this.m_taskFilter.ParamFilter |= TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_ALL;
                return;
            }
            
            if (this.m_currentReservationStatusButton == null)
            {
                return;
            }
            
            TaskFilterModelObject.ParamFilters newParamFilter = this.m_taskFilter.ParamFilter;
            switch (this.m_currentReservationStatusButton.Tag.ToString())
            {
                case "ReservationStatusAllOn" :
                    newParamFilter |= TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_ALL;
                    break;

                case "ReservationStatusAllReserved" :
                    newParamFilter &= ~TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_ALL;
                    newParamFilter |= TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_ALL_RESERVED;
                    break;

                case "ReservationStatusCustomSelected" :
                    newParamFilter &= ~TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_ALL;
                    newParamFilter |= TaskToolBarUtils.GetCustomSelectedReservetionStatusFilter(this.buttonReservationStatusCustomSelected);
                    break;
            }

            // ParamFilter is written only when the flags actually differ, so an unchanged choice
            // causes no property write.
            if (this.m_taskFilter.ParamFilter != newParamFilter)
            {
                this.m_taskFilter.ParamFilter = newParamFilter;
            }
        }
        
        /// <summary>
        /// Recomputes a task's group header check box from the checked states of all the tasks in
        /// that group. When grouping by selection, the task may just have moved to the other group,
        /// so both group names are tried.
        /// </summary>
        protected void UpdateGroupExpanderCheckBoxIsCheckedState(QTask task)
        {
            if(task == null)
            {
                return;
            }
            
            CheckBox groupCheckBox = null;

            if (this.m_controlManagerGroupBy.GroupBy == TaskParamType.TASK_IS_SELECTED)
            {
                groupCheckBox = this.GetGroupCheckBoxIncludingTask(task, new List<string>() { ResourceStrings.StrSelected_items, ResourceStrings.StrNot_selected_items });
            }
            else
            {
                groupCheckBox = this.FindGroupExpanderHeaderCheckBox(GetExpanderGroup(task, this.m_controlManagerGroupBy.GroupBy));
            }

            if(groupCheckBox != null)
            {
                CollectionViewGroup group = groupCheckBox.DataContext as CollectionViewGroup;
                if(group != null)
                {
                    // Set the right state of the CheckBox labled group and make it trip state aware
                    ItemsCheckedStateValueConverter iCSVC = new ItemsCheckedStateValueConverter();
                    // The converter turns the group's items into a bool?, so a group with mixed
                    // states can show the indeterminate state.
                    groupCheckBox.IsChecked = iCSVC.Convert(group.Items, typeof(bool), null, CultureInfo.InvariantCulture) as bool?;
                }
            }
        }

        /// <summary>
        /// Replaces any group styles with the expander group style resource. If that resource is
        /// missing, the list is left with no group style.
        /// </summary>
        protected void UpdateListViewMultiSelectStyle(bool isMultiSelect)
        {
            GridView     taskListViewGridView = this.taskListView.View as GridView;
            GroupStyle   groupStyle = null;
            
            groupStyle = this.Resources["groupStyleGroupExpander"] as GroupStyle;
            
            this.taskListView.GroupStyle.Clear();
            if (groupStyle != null)
            {
                this.taskListView.GroupStyle.Add(groupStyle);
            }
        }

        protected void UpdateSearchTextBoxLabel()
        {
            searchTextBox.LabelText = TaskToolBarUtils.CreateSearchTextBoxLabel(this.m_taskFiltersOnOff);
        }

        /// <summary>
        /// Shows the toolbar's overflow part only when there are overflow items, provided the
        /// template has an element named OverflowGrid. A null toolbar is ignored.
        /// </summary>
        protected void UpdateToolBarOverflowGridVisability(ToolBar toolBar)
        {
            if(toolBar == null)
            {
                return;
            }
            
            var OverflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (OverflowGrid != null)
            {
                OverflowGrid.Visibility = toolBar.HasOverflowItems ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Sets or clears one flag in the on/off model. Its PropertyChanged handler then updates
        /// the filter controls and m_taskFilter.
        /// </summary>
        internal void UpdateParamFilter(TaskFiltersOnOffModelObject.ParamFilter paramFilter, bool isChecked)
        {
            if (isChecked)
            {
                this.m_taskFiltersOnOff.OnOffParamFilter |= paramFilter;
            }
            else
            {
                this.m_taskFiltersOnOff.OnOffParamFilter &= ~paramFilter;
            }
        }

        /// <summary>
        /// Hides the whole checked/expanded toolbar when there is nothing to offer, that is
        /// single-select without grouping. Otherwise the check buttons need multi-select, the
        /// expand buttons need grouping, and the separator needs both. Each group of controls is
        /// updated only if its first control's Visibility differs.
        /// </summary>
        protected void UpdateControlsChecedAndExpandedVisibility()
        {
            bool isGroupingOn = this.m_controlManagerGroupBy.GroupBy != TaskParamType.NONE;

            if (this.m_tasks.IsMultiSelect == false && isGroupingOn == false)
            {
                this.toolBarCheckedAndExpanded.Visibility = Visibility.Collapsed;
                return;
            }

            this.toolBarCheckedAndExpanded.Visibility = Visibility.Visible;
            Visibility visibility;

            visibility = this.m_tasks.IsMultiSelect ? Visibility.Visible : Visibility.Collapsed;
            if (this.buttonSetIsCheckedAllTrue.Visibility != visibility)
            {
                this.buttonSetIsCheckedAllTrue.Visibility = visibility;
                this.buttonSetIsCheckedAllFalse.Visibility = visibility;
                this.buttonSetIsCheckedAllInvert.Visibility = visibility;
            }

            visibility = (this.m_tasks.IsMultiSelect && isGroupingOn) ? Visibility.Visible : Visibility.Collapsed;
            if (this.separatorChecedExpand.Visibility != visibility)
            {
                this.separatorChecedExpand.Visibility = visibility;
            }

            visibility = isGroupingOn  ? Visibility.Visible : Visibility.Collapsed;
            if (this.buttonGroupExpandAll.Visibility != visibility)
            {
                this.buttonGroupExpandAll.Visibility = visibility;
                this.buttonGroupCollapseAll.Visibility = visibility;
            }
        }

        /// <summary>
        /// In reserved-only mode the locked and unknown menu items and the "all on" button are
        /// hidden and unchecked, and "all reserved" becomes the current status filter.
        /// </summary>
        protected void UpdateControlsShowOnlyReservedTasks(bool showOnlyReservedTasks)
        {
            Visibility visibility = (showOnlyReservedTasks == true) ? Visibility.Collapsed : Visibility.Visible;

            this.menuItemShowLoced.IsChecked = !showOnlyReservedTasks;
            this.menuItemShowLoced.Visibility = visibility;

            this.menuItemUnknown.IsChecked = !showOnlyReservedTasks;
            this.menuItemUnknown.Visibility = visibility;

            this.buttonReservationStatusAllOn.Visibility = visibility;

            if (showOnlyReservedTasks)
            {
                this.SwitchCurrentReservationStatusButton(this.buttonReservationStatusAllReserved);
            }
        }

        /// <summary>
        /// Shows or hides each filter control group by its on/off flag. The "all on" button stays
        /// hidden in reserved-only mode, even when status filtering is on.
        /// </summary>
        protected void UpdateFilterControlsVisibility()
        {
            // Status
            Visibility visibility = this.m_taskFiltersOnOff.OnOffParamFilter.HasFlag(TaskFiltersOnOffModelObject.ParamFilter.RESERVATION_STATUS) ? Visibility.Visible : Visibility.Collapsed;
            if (this.m_startInfo.ShowOnlyReservedTasks == false)
            {
                this.buttonReservationStatusAllOn.Visibility = visibility;
            }
            this.buttonReservationStatusAllReserved.Visibility = visibility;
            this.buttonReservationStatusCustomSelected.Visibility = visibility;
            this.separatorFilterTooBarReservationStatus.Visibility = visibility;

            // Task is selceted
            visibility = this.m_taskFiltersOnOff.OnOffParamFilter.HasFlag(TaskFiltersOnOffModelObject.ParamFilter.TASK_IS_SELECTED) ? Visibility.Visible : Visibility.Collapsed;
            this.buttonTaskIsSelected.Visibility = visibility;
            this.separatorFilterToolBarSelectedTasks.Visibility = visibility;

            // FromToDates
            visibility = this.m_taskFiltersOnOff.OnOffParamFilter.HasFlag(TaskFiltersOnOffModelObject.ParamFilter.FROM_TO_DATES) ? Visibility.Visible : Visibility.Collapsed;
            this.fromToDatePicker.Visibility = visibility;
            this.buttonResetFilterDates.Visibility = visibility;
        }

        /// <summary>
        /// Sets or clears a text-search field in the on/off model. Its PropertyChanged handler
        /// copies the result into m_taskFilter and relabels the search box.
        /// </summary>
        internal void UpdateTextStringFilter(TaskTextStringFilter textStringFilter, bool isChecked)
        {
            if (isChecked)
            {
                this.m_taskFiltersOnOff.TextStringFilter |= textStringFilter;
            }
            else
            {
                this.m_taskFiltersOnOff.TextStringFilter &= ~textStringFilter;
            }
        }

        private void ButtonGroupCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            this.GroupSetIsExpandAll(false);
        }

        private void ButtonGroupExpandAll_Click(object sender, RoutedEventArgs e)
        {
            this.GroupSetIsExpandAll(true);
        }

        private void ButtonReservationStatus_Click(object sender, RoutedEventArgs e)
        {
            this.SwitchCurrentReservationStatusButton(sender as Button);
        }

        private void ButtonResetFilterDates_Click(object sender, RoutedEventArgs e)
        {
            this.OnResetFilterDates();
        }

        private void ButtonSetIsCheckedAllTrue_Click(object sender, RoutedEventArgs e)
        {
           this.SetIsCheckedOnShownItems(true);
        }

        private void ButtonSetIsCheckedAllFalse_Click(object sender, RoutedEventArgs e)
        {
            this.SetIsCheckedOnShownItems(false);
        }

        private void ButtonSetIsCheckedAllInvert_Click(object sender, RoutedEventArgs e)
        {
            this.InvertIsCheckedOnShownItems();
        }

        /// <summary>
        /// Toggles the button's brush, which is the only record of its on/off state, then
        /// recomputes the selected-only flag from it.
        /// </summary>
        private void ButtonTaskIsSelected_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if(button == null)
            {
                return;
            }
            
            button.Background = (button.Background == this.m_filterButtonSelectedBackground) ? this.m_filterButtonDefaultBackground : this.m_filterButtonSelectedBackground;
            this.UpdateFilterTaskIsSelected();
        }

        private void CheckBoxPathPartOfName_Click(object sender, RoutedEventArgs e)
        {
            // A null (indeterminate) IsChecked counts as false.
            this.SetPathPartOfName((sender as CheckBox).IsChecked == true ? true : false, false);
        }

        private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            this.OnSortByParamChanged(sender as GridViewColumnHeader, null, null);
        }
        
        /// <summary>
        /// Checks or unchecks every task in the group whose header box was clicked, using
        /// OriginalSource to reach that box. An indeterminate box counts as unchecked.
        /// </summary>
        private void GroupExpanderHeaderCheckBox_Click(object sender, RoutedEventArgs e)
        {
            var chk = e.OriginalSource as CheckBox;
            if(chk != null)
            {
                var group = chk.DataContext as CollectionViewGroup;
                if(group != null)
                {
                    foreach (QTask task in group.Items)
                    {
                        task.IsSelected = (chk.IsChecked == true) ? true : false;
                    }
                }
            }

            this.OnSelectionListCountChanged();
        }
        
        private void MenuItemGroupBy_Click(object sender, RoutedEventArgs e)
        {
            this.OnGroupByParamChanged(sender as MenuItem, null);
        }

        private void MenuItemGroupBySortDirectionAscendingDescending_Click(object sender, RoutedEventArgs e)
        {
            this.OnGroupByParamChanged(null, sender as MenuItem);
        }

        private void MenuItemLayoutList_Click(object sender, RoutedEventArgs e)
        {
            this.SwitchCurrentCheckedMenuItem(sender as MenuItem, this.m_currentLayoutMenuItem);
        }

        /// <summary>
        /// Remembers the checked layout item and switches the layout only when its Tag differs from
        /// the current one. Unchecking an item is ignored here.
        /// </summary>
        private void MenuItemLayoutList_Checked(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            if (menu != null && menu.IsChecked)
            {
                m_currentLayoutMenuItem = menu;

                if (this.m_viewLayout.Equals(menu.Tag.ToString()) == false)
                {
                    m_viewLayout = menu.Tag.ToString();
                    this.OnListViewLayoutChanged();
                }
            }
        }
    
        private void MenuItemSortBy_Click(object sender, RoutedEventArgs e)
        {
            this.OnSortByParamChanged(null, sender as MenuItem, null);
        }

        /// <summary>
        /// Acts only when the clicked direction item is not already checked.
        /// </summary>
        private void MenuItemSortBySortAscendingDescending_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null && menuItem.IsChecked == false)
            {
                this.OnSortByParamChanged(null, null, menuItem);
            }
        }

        /// <summary>
        /// Toggles the item by hand and passes the field from its Tag to UpdateTextStringFilter
        /// with the new state.
        /// </summary>
        private void MenuItemTextFilter_Click(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as MenuItem;
            if(menuItem == null)
            {
                return;
            }
            
            menuItem.IsChecked = !menuItem.IsChecked;
            this.UpdateTextStringFilter(TaskToolBarUtils.StringToTextStringFilter(menuItem.Tag.ToString()), menuItem.IsChecked);
        }
    
        private void MenuItemParamFilter_Click(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as MenuItem;
            if (menuItem == null)
            {
                return;
            }

            menuItem.IsChecked = !menuItem.IsChecked;
            this.UpdateParamFilter(TaskFiltersOnOffModelObject.StringToOnOffParamFilter(menuItem.Tag.ToString()), menuItem.IsChecked);
        }
        
        /// <summary>
        /// Toggles one status choice in the custom menu, then treats the change as a click on the
        /// custom button. That makes it the current button and rebuilds the status filter from the
        /// menu.
        /// </summary>
        private void MenuItemReservationStatusCustomSelected_Click(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as MenuItem;
            if (menuItem == null)
            {
                return;
            }

            menuItem.IsChecked = !menuItem.IsChecked;
            ButtonReservationStatus_Click(buttonReservationStatusCustomSelected, new RoutedEventArgs());
        }

        /// <summary>
        /// Updates the header check box of the clicked task's group, then gives every highlighted
        /// row the clicked task's new state, so one click checks a whole highlighted range. Assumes
        /// the sender is a CheckBox bound to a QTask.
        /// </summary>
        private void NameCheckBox_Click(object sender, RoutedEventArgs e)
        {
            var chk = sender as CheckBox;
            QTask task = chk.DataContext as QTask;
            this.UpdateGroupExpanderCheckBoxIsCheckedState(task);
            this.SetIsCheckedOnItems(this.taskListView.SelectedItems, task.IsSelected);
            this.OnSelectionListCountChanged();
        }

        private void SearchTextBox_Search(object sender, RoutedEventArgs e)
        {
            // Passes the box's text to the filter model; filtering follows through that model's
            // PropertyChanged.
            this.m_taskFilter.SetTextSearchString((sender as SearchTextBox).Text);
        }

        /// <summary>
        /// Any change to a filter parameter runs the view's filter again.
        /// </summary>
        private void TaskFilter_PropertyChanged(object sender, PropertyChangedEventArgs e)
	    {
            this.FilterTaskList();
	    }

        /// <summary>
        /// A change to the on/off flags refreshes control visibility and then rebuilds each
        /// dependent part of ParamFilter. A change to the text fields is copied into m_taskFilter,
        /// and the search box is relabelled.
        /// </summary>
        private void TaskFiltersOnOff_PropertyChanged(object sender, PropertyChangedEventArgs e)
	    {
            switch (e.PropertyName)
            {
                case "OnOffParamFilter" :
                    this.UpdateFilterControlsVisibility();
                    this.UpdateFilterTaskReservationStatus();
                    this.UpdateFilterTaskIsSelected();
                    this.UpdateFilterFromToDate();
                break;
                case "TextStringFilter" :
                    m_taskFilter.TextStringFilter = this.m_taskFiltersOnOff.TextStringFilter;
                    this.UpdateSearchTextBoxLabel();
                    break;
            }
        }

        /// <summary>
        /// In multi-select mode, records whether the last key pressed was Shift or Ctrl; any other
        /// key clears the record.
        /// </summary>
        private void TaskListView_KeyDown(object sender, KeyEventArgs e)
        {
            if(this.m_tasks.IsMultiSelect == false)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.LeftShift:
                case Key.RightShift:
                case Key.LeftCtrl:
                case Key.RightCtrl:
                    this.m_isMultiSelectionKeyDown = true;
                    break;

                 default :
                    this.m_isMultiSelectionKeyDown = false;
                    break;
            }
        }

        /// <summary>
        /// Space in multi-select mode sets all highlighted rows to the opposite of the first
        /// highlighted row. For example, if the first row is unchecked, every highlighted row
        /// becomes checked.
        /// </summary>
        private void TaskListView_KeyUp(object sender, KeyEventArgs e)
        {
            if(this.m_tasks.IsMultiSelect == true && e.Key == Key.Space  &&  taskListView.SelectedItems.Count > 0)
            {
                QTask task = taskListView.SelectedItems[0] as QTask;
                if(task != null)
                {
                    this.SetIsCheckedOnItems(taskListView.SelectedItems, !task.IsSelected);
                }
            }

            this.m_isMultiSelectionKeyDown = false;
        }

        private void TaskListView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.ResizeColumnWidths();
        }

        private void ToolBarOverflowGridAjustment_Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateToolBarOverflowGridVisability(sender as ToolBar);
        }

        private void ToolBarOverflowGridAjustment_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.UpdateToolBarOverflowGridVisability(sender as ToolBar);
        }
        /// <summary>
        /// Copies the current layout, group and sort info and path setting into the caller's
        /// object. Any layout other than detailed is stored as compact.
        /// </summary>
        internal void GetUserSettingsToPersist(SingleTaskSelectorUserSettingsToPersist userSettings)
        {
            userSettings.ListViewLayout    = (this.m_viewLayout.Equals("DetailedView")) ? SingleTaskSelectorStartInfo.ViewLayout.Detailed : SingleTaskSelectorStartInfo.ViewLayout.Compact;
            userSettings.GroupByInfo       = this.m_controlManagerGroupBy.GroupByInfo;
            userSettings.SortByInfo        = this.m_controlManagerSortBy.SortByInfo;
            userSettings.IsPathPartOfName  = this.m_isPathPartOfName;
        }

        private bool m_isMultiSelectionKeyDown;
        /// <summary>
        /// The list last passed to SetTaskChoiceList, kept as given; an empty list until then.
        /// </summary>
        private List<QTask> m_orgChoiceList;
        /// <summary>
        /// Start settings from the host; the placeholder from the constructor until SetStartupInfo
        /// runs.
        /// </summary>
        private SingleTaskSelectorStartInfo m_startInfo;
        /// <summary>
        /// The parameters the view filters by. Its changes refresh the list through
        /// TaskFilter_PropertyChanged.
        /// </summary>
        private TaskFilterModelObject m_taskFilter;
        /// <summary>
        /// Which filter kinds the menus switch on. Its changes flow into m_taskFilter through
        /// TaskFiltersOnOff_PropertyChanged.
        /// </summary>
        private TaskFiltersOnOffModelObject m_taskFiltersOnOff;
        private ControlManagerGroupBy m_controlManagerGroupBy;
        private ControlManagerSortBy m_controlManagerSortBy;
        /// <summary>
        /// One sorter instance reused for every sort; SortBy refills its criteria list each time.
        /// </summary>
        private TaskParamMultiLevelSorter m_taskParamMulitLevelSorter;
        /// <summary>
        /// The layout menu item last seen checked; null until a Checked event arrives.
        /// </summary>
        private MenuItem m_currentLayoutMenuItem;
        /// <summary>
        /// The highlighted status button; its Tag decides which reservation statuses pass the
        /// filter.
        /// </summary>
        private Button m_currentReservationStatusButton;
        private Brush m_filterButtonDefaultBackground;
        private Brush m_filterButtonSelectedBackground;
        /// <summary>
        /// Holds the Tag string of the active layout menu item; only "DetailedView" and
        /// "CompactView" are matched anywhere.
        /// </summary>
        private string m_viewLayout = "DetailedView";
        private bool m_isPathPartOfName = false;
        private SingleTaskSelectorUserSettingsToPersist m_userSettingsToPersist;

        /// <summary>
        /// Created by the field initializer, so it exists before the constructor sets it as
        /// DataContext.
        /// </summary>
        private TasksModelObject m_tasks = new   TasksModelObject();
        
        
    }
}
