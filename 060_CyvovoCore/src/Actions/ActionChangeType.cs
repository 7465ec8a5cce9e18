using System;

namespace Cyvovo.Core.Actions
{
    /// <summary>
    /// Specifies which aspects of an action have changed.
    /// </summary>
    [Flags]
    public enum ActionChangeType
    {
        /// <summary>
        /// Single bit flags that can be combined; All is 16383, the sum of every flag from Text to
        /// Other.
        /// </summary>
        None = 0,
        Text = 1,
        ToolTipText = 2,
        Image = 4,
        LargeImage = 8,
        Shortcut = 16,
        Enabled = 32,
        Visible = 64,
        Checked = 128,
        ItemImportance = 256,
        MergePriority = 512,
        SubActions = 1024,
        Active = 2048,
        SuperToolTip = 4096,
        Other = 8192,
        All = 16383,
        /// <summary>
        /// Data the action carries for its users (e.g. the documents of a recent-files list): a group's data are its
        /// sub actions.
        /// </summary>
        UserData = SubActions,

        // Files of other versions name some flags by other names: those stand for the same flag.
        AllChanged = All,
        AllFlags = All,
        AllSet = All,
        Any = All,
        Initialization = All,
        Caption = Text,
        TextChange = Text,
        Tooltip = ToolTipText,
        ToolTipChanged = ToolTipText,
        SuperTooltip = SuperToolTip,
        IsEnable = Enabled,
        EnableChange = Enabled,
        EnablementStateChanged = Enabled,
        IsVisible = Visible,
        VisibilityChanged = Visible,
        IsChecked = Checked,
        AccelChange = Shortcut,
        ChildItems = SubActions,
        ID = Other,
        Layout = Other,
        Margin = Other,
        Metadata = Other,
        Status = Other,
        VisibleChanged = Visible,
        IconChanged = Image,
        TooltipChanged = ToolTipText,
        EnabledChanged = Enabled,
        CheckedChanged = Checked,
        ImportanceChanged = ItemImportance,
    }
}
