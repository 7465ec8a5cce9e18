/*
 * Flag and mode enumerations for task sorting, text filtering, split buttons and text ellipsis.
 * The [Flags] types use power-of-two values so that settings combine with bitwise OR.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TaskSelectors.Utils;

namespace TaskSelectors
{
    [Flags]
    public enum TaskParamType
    {
        NONE = 0,
        NAME = 1,
        PATH = 2,
        RESERVATION_STATUS = 4,
        DATE = 8,
        TASK_IS_SELECTED = 16
    }

    [Flags]
    enum TaskTextStringFilter
    {
        OFF = 0,
        NAME = 1,
        PATH = 2,
        DATE_AS_STRING = 4
    }

    enum SplitButtonMode
    {
        Split,
        Dropdown,
        Button
    }

    [Flags]
    enum EllipsisFormat
    {
        None = 0,
        End = 1,
        Start = 2,
        /// <summary>
        /// 3 equals End | Start.
        /// </summary>
        Middle = 3,
        Path = 4,
        Word = 8
    } 
}
