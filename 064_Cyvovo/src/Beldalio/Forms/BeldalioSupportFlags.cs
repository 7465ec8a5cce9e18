/*
 * Bit flags whose values are distinct powers of two, so several can be combined with bitwise OR.
 */
using System;

namespace Cyvovo.Beldalio.Forms
{ 
    [Flags]
    public enum BeldalioSupportFlags
    {
        NONE =0,
        CAN_MAKE_GROUP_TASK_OF_NON_RESULT_OBJECTS = 1,
        CAN_CLEANUP_TASK_RESULT = 2,
        THE_NEXT_VALUE = 4,
        SHOW_AS_JSON = 8,
        /// <summary>
        /// Equals 15, all four single flags at once.
        /// </summary>
        ALL = (CAN_MAKE_GROUP_TASK_OF_NON_RESULT_OBJECTS |
               CAN_CLEANUP_TASK_RESULT |
               THE_NEXT_VALUE |
               SHOW_AS_JSON)
    }
}
