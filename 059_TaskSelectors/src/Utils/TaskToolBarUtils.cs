/*
 * Helpers for the task toolbar. They build the search box label from the active text filters and
 * find the grid column header or context menu item tagged with a given TaskParamType. They also
 * map the reservation-status menu checks to and from a ParamFilters flag set, and parse
 * text-filter names. Tags are read as strings and converted through
 * UtilsConvert.TagStringToTaskParamType.
 */
using System.Linq;
using System.Text;
using System.Windows.Controls;
using TaskSelectors;
using TaskSelectors.Properties;

namespace TaskSelectors.Utils
{
    /// <summary>
    /// SortTasksControlArea ToolBar utils (text string conversions)
    /// </summary>
    static class TaskToolBarUtils
    {
        /// <summary>
        /// Lists the enabled filters after the localized search prefix, in the fixed order name,
        /// path, date. previousOnState adds ", " only between entries, so NAME | DATE_AS_STRING
        /// gives the prefix, a space, the name text, ", ", then the date text. Null settings or OFF
        /// give an empty string.
        /// </summary>
        public static string CreateSearchTextBoxLabel(TaskFiltersOnOffModelObject taskFiltersOnOff)
        {
            if (taskFiltersOnOff == null)
            {
                return string.Empty;
            }
            if(taskFiltersOnOff.TextStringFilter == TaskTextStringFilter.OFF)
            {
                return string.Empty;
            }

            bool previousOnState = false;
            StringBuilder sb = new StringBuilder(50);
            sb.AppendFormat("{0} ", Resources.StrSeach_by);
            if (taskFiltersOnOff.TextStringFilter.HasFlag(TaskTextStringFilter.NAME))
            {
                sb.Append(Resources.StrName);
                previousOnState = true;
            }
            if (taskFiltersOnOff.TextStringFilter.HasFlag(TaskTextStringFilter.PATH))
            {
                if (previousOnState)
                {
                    sb.AppendFormat(", {0}", Resources.StrPath);
                }
                else
                {
                    sb.Append(Resources.StrPath);
                }
                previousOnState = true;
            }
            if (taskFiltersOnOff.TextStringFilter.HasFlag(TaskTextStringFilter.DATE_AS_STRING))
            {
                if (previousOnState)
                {
                    sb.AppendFormat(", {0}", Resources.StrDate_as_string);
                }
                else
                {
                    sb.Append(Resources.StrDate_as_string);
                }
            }

            return sb.ToString();
        }

        public static GridViewColumnHeader GetGridViewColumnHeaderWithTaskParam(GridView gridView, TaskParamType taskParam)
        {
            GridViewColumnHeader gridViewColumnHeader = null;
            if (gridView != null)
            {
                // Each column's header must be a GridViewColumnHeader with a Tag, since the Tag is
                // read for every column up to the first match. The first column whose tag converts
                // to taskParam wins. Null is returned when none matches or gridView is null.
                GridViewColumn column = gridView.Columns.OfType<GridViewColumn>().FirstOrDefault(col => UtilsConvert.TagStringToTaskParamType((col.Header as GridViewColumnHeader).Tag.ToString()) == taskParam);
                if (column != null)
                {
                    gridViewColumnHeader = column.Header as GridViewColumnHeader;
                }
            }
            return gridViewColumnHeader;
        }

        public static MenuItem GetMenuItemWithTaskParam(ContextMenu contextMenu, TaskParamType taskParam)
        {
            if (contextMenu == null)
            {
                return null;
            }
            // Only MenuItem entries are examined, and each must have a Tag. The first matching
            // item is returned, or null if none matches.
            return contextMenu.Items.OfType<MenuItem>().FirstOrDefault(item => UtilsConvert.TagStringToTaskParamType(item.Tag.ToString()) == taskParam);
        }

        /// <summary>
        /// Builds the flag set by ORing the status of every checked menu item. Items are recognised
        /// by their XAML Name, and an unrecognised name counts as RESERVATION_STATUS_0_UNKNOWN. A
        /// null button gives NONE.
        /// </summary>
        public static TaskFilterModelObject.ParamFilters GetCustomSelectedReservetionStatusFilter(Button button)
        {
            TaskFilterModelObject.ParamFilters filter = TaskFilterModelObject.ParamFilters.NONE;
            if (button == null)
            {
                return filter;
            }
            foreach (object item in button.ContextMenu.Items)
            {
                MenuItem menuItem = item as MenuItem;
                if (menuItem != null)
                {
                    TaskFilterModelObject.ParamFilters reservationStatus = TaskFilterModelObject.ParamFilters.NONE;
                    // This name-to-status table is repeated in
                    // SetCustomSelectedReservetionStatusFilter. The two tables must stay in step
                    // for a filter to round-trip.
                    switch (menuItem.Name)
                    {
                        case "menuItemShowAdded": reservationStatus = TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_1_ADDED; break;
                        case "menuItemShowReservedAndModified": reservationStatus = TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_2_RESERVEDANDMODIFIED; break;
                        case "menuItemShowReserved": reservationStatus = TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_4_RESERVED; break;
                        case "menuItemShowLoced": reservationStatus = TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_3_LOCKED; break;
                        default: reservationStatus = TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_0_UNKNOWN; break;
                    }
                    if (menuItem.IsChecked)
                    {
                        filter |= reservationStatus;
                    }
                }
            }
            return filter;
        }

        /// <summary>
        /// Does the reverse of GetCustomSelectedReservetionStatusFilter: each menu item is checked
        /// exactly when its status flag is set in filter. The button and its ContextMenu are used
        /// directly, so both must be non-null.
        /// </summary>
        public static void SetCustomSelectedReservetionStatusFilter(TaskFilterModelObject.ParamFilters filter, Button button)
        {
            foreach (object item in button.ContextMenu.Items)
            {
                MenuItem menuItem = item as MenuItem;
                if (menuItem != null)
                {
                    TaskFilterModelObject.ParamFilters reservationStatus = TaskFilterModelObject.ParamFilters.NONE;
                    switch (menuItem.Name)
                    {
                        case "menuItemShowAdded": reservationStatus = TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_1_ADDED; break;
                        case "menuItemShowReservedAndModified": reservationStatus = TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_2_RESERVEDANDMODIFIED; break;
                        case "menuItemShowReserved": reservationStatus = TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_4_RESERVED; break;
                        case "menuItemShowLoced": reservationStatus = TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_3_LOCKED; break;
                        default: reservationStatus = TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_0_UNKNOWN; break;
                    }
                    menuItem.IsChecked = filter.HasFlag(reservationStatus);
                }
            }
        }

        /// <summary>
        /// Maps one exact, case-sensitive name to a single flag. Any other text, including
        /// lower-case or combined names, returns OFF.
        /// </summary>
        public static TaskTextStringFilter StringToTextStringFilter(string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return TaskTextStringFilter.OFF;
            }
            switch (str)
            {
                case "Name":
                    return TaskTextStringFilter.NAME;
                case "Path":
                    return TaskTextStringFilter.PATH;
                case "DateAsString":
                    return TaskTextStringFilter.DATE_AS_STRING;
                default:
                    return TaskTextStringFilter.OFF;
            }
        }
    }
}
