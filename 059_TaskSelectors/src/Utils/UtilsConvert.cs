/*
 * Turns the string stored in a menu item's Tag into the TaskParamType it names, which is used to
 * pick a group-by field.
 */
namespace TaskSelectors.Utils
{
    static class UtilsConvert
    {
        public static TaskParamType TagStringToTaskParamType(string tagString)
        {
            // Null, empty or whitespace tags map to NONE before the switch is reached.
            if (string.IsNullOrWhiteSpace(tagString))
                return TaskParamType.NONE;

            // Matching is exact and case-sensitive, so "name" maps to NONE. "DateModified" yields
            // DATE, and any unlisted tag falls through to NONE.
            switch (tagString)
            {
                case "Name":
                    {
                        return TaskParamType.NAME;
                    }
                case "Path":
                    {
                        return TaskParamType.PATH;
                    }
                case "ReservationStatus":
                    {
                        return TaskParamType.RESERVATION_STATUS;
                    }
                case "DateModified":
                    {
                        return TaskParamType.DATE;
                    }
                case "IsSelected":
                    {
                        return TaskParamType.TASK_IS_SELECTED;
                    }
                default:
                    {
                        return TaskParamType.NONE;
                    }
            }
        }
    }
}
